/*
 * Acts as a hover body using downward raycasts from each thruster transform. A hit within
 * thrusterDistance adds lift at that thruster, scaled by how close the ground is. When a thruster
 * is within half its reach, global gravity and the body's velocity are zeroed; a miss restores
 * gravity. The coloured points and currentPointVct are stored for debug lines and gizmos.
 */
using UnityEngine;



public class ThrusterScript1 : MonoBehaviour
{

  
    public float thrusterStrength;
    public float thrusterDistance;
    public float distancePercentage;
    public float dampStiffness;
    public float stability = 0.3f;
    public float speed = 2.0f;

    public Transform[] thrusters;
    public Transform[] targets;


    private Rigidbody rb;
    private RaycastHit hit;
    private Ray ray;
    private Transform tr;

    public float inputV;

    public Vector3 force;


    public Vector3 velocityUpdate;
    public Vector3 lastPosition;

    public float yellowPoint;
    public float redPoint;
    public float cyanPoint;

    public float currentPoint;

    public float distCyanYellow;
    public float distCyanRed;


    public float speedToReach;
    public Vector3 yellowPointVct;
    public Vector3 redPointVct;
    public Vector3 cyanPointVct;
    public Vector3 currentPointVct;

    void Start()
    {
        rb = GetComponent<Rigidbody>();

        tr = GetComponent<Transform>();
    }

    void FixedUpdate()
    {

        foreach (Transform t in thrusters)
        {

            // These are recomputed per thruster and overwritten on each pass, so after the loop
            // they hold the last thruster's values.
            yellowPoint = 0;
            redPoint = -1;
            cyanPoint = -0.5f;

            yellowPointVct = t.position;
            redPointVct = t.position - t.up * thrusterDistance;
            cyanPointVct = t.position - t.up * (thrusterDistance / 2);

            ray = new Ray(t.position, -t.up);

            if (Physics.Raycast(ray, out hit, thrusterDistance))

            {
                currentPointVct = hit.point;


                // Closeness runs from 0 at full reach to 1 at contact. With thrusterDistance 2 and
                // a hit at 0.5, it is 1 - 0.25 = 0.75.
                distancePercentage = 1 - hit.distance / thrusterDistance;


                // Lift follows the body's up axis, not the thruster's, so tilted thrusters still
                // push along the body's up direction.
                Vector3 suspensionForce = transform.up * thrusterStrength * distancePercentage;



                // The force is multiplied by fixedDeltaTime and mass. With strength 100, closeness
                // 0.75, a 0.02 s step and mass 2, this gives 3 units.
                suspensionForce = suspensionForce * Time.fixedDeltaTime * rb.mass;

                rb.AddForceAtPosition(suspensionForce, t.position);

                if (distancePercentage >= 0.5f )
                {
                    Debug.Log("= 0.5f");

                    // Physics.gravity is a global setting, so this changes gravity for every body
                    // in the scene, not just this one.
                    Physics.gravity = Vector3.zero;
                    rb.velocity = Vector3.zero;
                }

                
                Debug.DrawLine(ray.origin, hit.point, Color.blue);
                Debug.DrawLine(hit.point, (t.position - t.up * thrusterDistance), Color.cyan);


                Debug.Log("gravity =" + Physics.gravity);
                Debug.Log("velocity magnitude =" + rb.velocity.magnitude);
                Debug.Log("velocity =" + rb.velocity);
                Debug.Log("rb.Mass =" + rb.mass);
                Debug.Log("distancePercentage =" + distancePercentage);
                Debug.Log("hit.distance =" + hit.distance);
                Debug.Log("thrusterDistance =" + thrusterDistance);



            }

            else
            {
                // A miss on any thruster restores gravity to 9.8 down. Because the loop runs in
                // order, the last thruster checked decides the gravity left in place.
                Physics.gravity = Vector3.down * 9.8f;
                rb.velocity = rb.velocity;
            }


        }

    }

    void OnDrawGizmos()//DrawGizmos is uses only for visualization and any other means. It does not affect the performance of the application or the game.
    {
         
        foreach (Transform t in thrusters)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(t.position, 0.04f);

            Gizmos.color = Color.cyan;
            Gizmos.DrawSphere(t.position - t.up * (thrusterDistance / 2), 0.02f);



            Gizmos.color = Color.red;
            Gizmos.DrawSphere(t.position - t.up * thrusterDistance, 0.04f);

            Gizmos.color = Color.blue;
            // currentPointVct holds the last hit from the physics loop, so the same blue sphere is
            // drawn once per thruster.
            Gizmos.DrawSphere(currentPointVct, 0.02f);


        }



    }
}
