/*
 * Acts as a raycast wheel suspension for a trailer that pushes the root Rigidbody. Update steers
 * the wheel, recomputes the spring limits and copies the chariot's attached flag. FixedUpdate
 * casts a ray down the wheel; on a hit it builds spring, damper, rolling and drive forces at the
 * contact. Suspension applies only while attached. Input callbacks set the drive force Fy.
 */
using UnityEngine;

public class amortisseurRemorque : MonoBehaviour
{

    private Rigidbody rb;


    public Transform target;
    /// <summary>
    /// This is found in Start by the "chariot" tag. Its attached flag gates suspension and braking
    /// here.
    /// </summary>
    public ConfJointTest attached;


    public bool newAttached;

    public bool wheelFrontLeft;
    public bool wheelFrontRight;

    public bool wheelRearLeft;
    public bool wheelRearRight;

    [Header("Suspension")]
    public float restLength = 0.3f;
    public float springTravel = 0.15f;
    public float springStiffness = 2000f;
    public float damperStiffness = 150f;

    public float steerTime = 8f;

    /// <summary>
    /// minLength and maxLength are the spring's travel bounds, restLength ∓ springTravel. They are
    /// recomputed every Update.
    /// </summary>
    private float minLength;

    private Vector3 minLengthVector;

    private float maxLength;

    private Vector3 maxLengthVector;


    private float lastLength;
    private float springLength;
    private float springVelocity;
    private float springForce;

    private float damperForce;

    [Header("Wheel")]

    public float wheelRadius = 0.1f;

    public float indiceAdherence = 2;


    [Header("Steering")]
    public float steerAngle;

    public float freinage = 1000f;

    private Vector3 suspensionForce;

    private Vector3 wheelVelocityLS;

    /// <summary>
    /// Fx is a rolling force from the wheel's forward speed. Fy is the drive or brake force set by
    /// the input callbacks.
    /// </summary>
    private float Fx;
    private float Fy;

    private float wheelAngle;

    [Header("Raycast")]
    private RaycastHit hit;



    private Ray ray;



    [Header("Controls")]
    private PlayerControls controls;

    [Header("Tests")]
    public float distancePercentage;

    public float rayLength = 0;


    public bool groundTouch;

    public float acceleration;



    void Awake()
    {

        controls = new PlayerControls();

        // The handlers are subscribed in Awake so they exist before OnEnable enables the controls.
        controls.Gameplay.acceleration.performed += ctx => Acceleration();
        controls.Gameplay.acceleration.canceled += ctx => AccelerationRelease();


        controls.Gameplay.freinage.performed += ctx => Freinage();
        controls.Gameplay.freinage.canceled += ctx => FreinageRelease();
    }


    private void OnEnable()
    {
        controls.Enable();


    }
    private void OnDisable()
    {
        controls.Disable();
    }



    // Start is called before the first frame update
    void Start()
    {

        rb = transform.root.GetComponent<Rigidbody>();

        // If no object carries the "chariot" tag, this line throws.
        attached = GameObject.FindGameObjectWithTag("chariot").GetComponent<ConfJointTest>();

        // The first contact compares against the rest length, not 0.
        springLength = restLength;
    }

    // Update is called once per frame
    void Update()
    {

        // The wheel angle eases toward steerAngle. With steerTime 8 and a 0.02 s frame, it covers
        // 16% of the gap per frame.
        wheelAngle = Mathf.Lerp(wheelAngle, steerAngle, steerTime * Time.deltaTime);
        transform.localRotation = Quaternion.Euler(Vector3.up * wheelAngle);


        // With the defaults (0.3 and 0.15), the spring length ranges from 0.15 to 0.45.
        minLength = restLength - springTravel;
        maxLength = restLength + springTravel;

        minLengthVector = new Vector3(0, minLength, 0);
        maxLengthVector = new Vector3(0, maxLength, 0);


        newAttached = attached.attached;


    }

    void FixedUpdate()

    {
        
        ray = new Ray(transform.position, -transform.up);


        // The ray reaches the fully extended spring plus the wheel radius: 0.45 + 0.1 = 0.55 with
        // the defaults.
        rayLength = maxLength + wheelRadius;

      
        if (Physics.Raycast(ray, out hit, rayLength))
        {

            // 0 at the ray's full length, 1 at the wheel's origin; the Clamp below keeps the result
            // within 0 to 1.
            distancePercentage = 1 - (hit.distance / (maxLength + wheelRadius));
            distancePercentage = Mathf.Clamp(distancePercentage, 0f, 1f);

            groundTouch = true;

            target.position = hit.point;
            target.localRotation = Quaternion.FromToRotation(transform.up, hit.normal);

            lastLength = springLength;
            // With a hit at 0.35, the spring length is 0.25, and the closeness factor is 1 -
            // 0.35/0.55 ≈ 0.364. The spring force is 2000 × 0.364 × (0.3 - 0.25) ≈ 36.4.
            springLength = hit.distance - wheelRadius;
            springLength = Mathf.Clamp(springLength, minLength, maxLength);

            // The velocity is positive while compressing. Going from 0.27 to 0.25 in 0.02 s gives
            // 1, so the damper force is 150.
            springVelocity = (lastLength - springLength) / Time.fixedDeltaTime;
            springForce = springStiffness * distancePercentage * (restLength - springLength);

            damperForce = damperStiffness * springVelocity;

           

            // Suspension force is applied only while the chariot is attached. Detached, the wheel
            // adds only the drive and rolling forces.
            if (newAttached == true) 
            {
                suspensionForce = (springForce + damperForce) * transform.up;
 
            }

            if (newAttached == false)
            {
                suspensionForce = Vector3.zero;
            }


             

            wheelVelocityLS = transform.InverseTransformDirection(rb.GetPointVelocity(hit.point));

         
            // The rolling force grows with the wheel's local forward speed and with the current
            // spring force. It is applied along -forward at 1266.
            Fx = wheelVelocityLS.z * indiceAdherence * springForce;
           

            rb.AddForceAtPosition(suspensionForce + Fy * -transform.right + Fx * -transform.forward, hit.point);



        }

        else
        {

            groundTouch = false;

            if (groundTouch== false )
            {
                // Setting rayLength to 0 makes the drawn ray vanish while airborne. The target
                // marker is parked 0.5 below the wheel.
                rayLength = 0;
                target.position = ray.origin + (-transform.up * 0.5f) ;

            }

        }
    }

    void Acceleration()
    {

        Debug.Log("X");

        Fy = 1f*acceleration;

    }
    void AccelerationRelease()
    {

        Debug.Log("No X");

        Fy =  0* acceleration;

    }


    void Freinage()
    {

        Debug.Log("freinage");

        Fy = -1 * freinage;

        // Braking has no effect while the chariot is detached: Fy is reset to 0.
        if (newAttached == false)
        {
            Fy = 0* freinage;

        }
        

    }

    void FreinageRelease()
    {

        Debug.Log("freinage");

        Fy = 0 * freinage;
    }



    void OnDrawGizmos()
    {


        Debug.DrawRay(transform.position, -transform.up * (rayLength), Color.blue);

    }

}
