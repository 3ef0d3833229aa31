/*
 * Moves the object by direct translation from the vertical axis while it is grounded, and
 * estimates its velocity from position change. Each physics step it raycasts down from every
 * thruster to set groundHit and groundDistance, drawing debug lines and stored gizmo points.
 * Update reads groundHit from the previous physics step.
 */
using UnityEngine;


public class ThrusterScript2 : MonoBehaviour
{
    public float groundDistance;
    public bool groundHit;
    public Transform[] thrusters;
    public float thrustLength;
    private Rigidbody rb;
    private RaycastHit hit;
    private Ray ray;
    private Transform tr;

    public float inputV;

    public Vector3 force;


    public Vector3 velocityUpdate;
    public Vector3 lastPosition;

    public Vector3 yellowPointVct;
    public Vector3 redPointVct;
    public Vector3 cyanPointVct;
    public Vector3 currentPointVct;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
         
        tr = GetComponent<Transform>();
    }

    void Update()
    {
        // Input is sampled only while grounded. Off the ground, force keeps its last value, so the
        // object keeps translating by it each step.
        if (groundHit == true)

        {
            inputV = Input.GetAxis("Vertical");

            // At full vertical input this is (-0.5, 0, 0), a translation of 0.5 units along local
            // -X per physics step.
            force = -Vector3.right * inputV * .5f;
        }


        Debug.Log("Velocity = " + velocityUpdate );

         

    }

    void FixedUpdate()
    {
        tr.Translate(force, Space.Self);


        // Velocity is estimated from the change in position. Moving 0.1 units in a 0.02 s step
        // gives 5 units per second.
        velocityUpdate = (transform.position - lastPosition) / Time.deltaTime;
        lastPosition = transform.position;

        foreach (Transform t in thrusters)
        {
            yellowPointVct = t.position;
            redPointVct = t.position - t.up * thrustLength;
            cyanPointVct = t.position - t.up * (thrustLength / 2);

            ray = new Ray(t.position, -t.up);

            // groundHit and groundDistance are overwritten per thruster, so after the loop they
            // reflect only the last thruster's ray.
            if (Physics.Raycast(ray, out hit, thrustLength))

            {
                currentPointVct = hit.point;

                groundDistance = hit.distance;
                groundHit = true;

                Debug.DrawLine(ray.origin, hit.point, Color.blue);
                Debug.DrawLine(hit.point, (t.position - t.up * thrustLength), Color.cyan);


                Debug.Log("gravity =" + Physics.gravity);
                Debug.Log("velocity magnitude =" + rb.velocity.magnitude);
                Debug.Log("velocity =" + rb.velocity);
  
                Debug.Log("hit.distance =" + hit.distance);
                



            }

            else
            {

                groundHit = false;

            }


        }

    }
    void OnDrawGizmos()//DrawGizmos is uses only for visualization and any other means. It does not affect the performance of the application or the game.
    {

        foreach (Transform t in thrusters)
        {
            Gizmos.color = Color.yellow;
            // The stored vectors hold the last thruster's points, so each loop iteration draws the
            // same spheres.
            Gizmos.DrawSphere(yellowPointVct, 0.04f);

            Gizmos.color = Color.cyan;
            Gizmos.DrawSphere(cyanPointVct, 0.02f);



            Gizmos.color = Color.red;
            Gizmos.DrawSphere(redPointVct, 0.04f);

            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(currentPointVct, 0.02f);


        }


    }
}
