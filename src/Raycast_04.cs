/*
 * Acts as a raycast suspension point on a child transform. Each physics step it pushes the root
 * Rigidbody up with a spring force that grows as the ground gets closer, and damps along this
 * transform's local Y. It also feeds the body's velocity along the root's X axis back in as extra
 * force.
 */
using UnityEngine;

public class Raycast_04 : MonoBehaviour
{

   /// <summary>
   /// The body on the root of this hierarchy, taken in Start.
   /// </summary>
   Rigidbody parent;
    
   bool grounded;


    public Vector3 destination;
    
    public Vector3 downwards;
    

    public Transform target;

    public float rayLengh = 10;

    public float radius = 1;

    public float maxSuspension = 0.2f;

    public float spring = 100;

    public float damper;

   

   

 
  void Start()
  {
        // Forces are applied to the body on the hierarchy's root, so this transform can be a child
        // point such as a wheel.
        parent = transform.root.GetComponent<Rigidbody>();

    }

    void Update()
    {

    }

    void FixedUpdate()
    {

        grounded = false;


        downwards = transform.TransformDirection(-Vector3.up);

        RaycastHit hit;




        // The reach is the radius plus the suspension travel, 1.2 with the defaults. A hit
        // anywhere within it counts as grounded.
        if (Physics.Raycast(transform.position,downwards, out hit, radius + maxSuspension))
        {
            grounded = true;

          

             
                 
            Vector3 linearVelocity = parent.GetPointVelocity(hit.point);

            // Together with 412, this gives the fraction of the reach that is compressed. With
            // radius 1, maxSuspension 0.2 and a hit at 0.6, it is 1 - 0.5 = 0.5, so the spring
            // force is 50 up at spring 100.
            var heightPercentage = (hit.distance)/ (maxSuspension + radius);

            heightPercentage = -heightPercentage + 1;

            Vector3 springForce = -1 * downwards * heightPercentage * spring;
            Vector3 localVelocity = transform.InverseTransformDirection(linearVelocity);

            // Only the local Y component of the velocity is kept, so damping opposes vertical
            // motion along this transform's axis only.
            localVelocity.z = localVelocity.x = 0;

            Vector3 damperForce = (transform.TransformDirection(localVelocity) * -damper);

            Vector3 force = springForce + damperForce;

            // Here only the X component of the velocity in the root's frame is kept. It is
            // re-expressed with this transform's axes and added to the force at 427.
            localVelocity = parent.transform.InverseTransformDirection(linearVelocity);
         localVelocity.y = localVelocity.z = 0;
                localVelocity = transform.TransformDirection(localVelocity);

            parent.AddForceAtPosition(force + localVelocity, hit.point);

           

            Debug.Log(grounded);


        }




        else
        {
            Debug.Log(grounded);
        }

    }


  

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Vector3 pos = transform.position;
        Vector3 dir = transform.TransformDirection(-Vector3.up) * (radius);
        Gizmos.DrawRay(pos, dir);

        Gizmos.color = Color.green;

        Vector3 posMax = new Vector3(transform.position.x, transform.position.y - radius, transform.position.z);
        Vector3 dirMax = transform.TransformDirection(-Vector3.up) * (maxSuspension);
        Gizmos.DrawRay(posMax, dirMax);

        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(downwards, 0.1f);
       
        

    }
}
