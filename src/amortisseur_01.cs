/*
 * Simulates one wheel's suspension and drive on the car's root Rigidbody. Each physics step it
 * raycasts down from the wheel mount. On a hit it computes a spring force scaled by compression, a
 * damper force from how fast the spring length changed, and forces along the wheel's right and
 * forward axes, then applies them all at the contact point; it also moves target there and sets
 * groundTouch. Update eases the wheel toward steerAngle, which CarController_01 writes, and
 * recomputes the spring limits used by FixedUpdate. Input System callbacks set Fy from the
 * acceleration and brake actions.
 */
using UnityEngine;

public class amortisseur_01 : MonoBehaviour
{
    Rigidbody rb;
    public Transform target;
    public bool wheelFrontLeft;
    public bool wheelFrontRight;
    public bool wheelRearLeft;
    public bool wheelRearRight;

    [Header("Suspension")]
    public float restLength = 0.4f;
    public float springTravel = 0.15f;
    public float springStiffness = 15000f;
    public float damperStiffness = 800f;
    public float steerTime = 8f;

    /// <summary>
    /// Derived in Update from restLength plus or minus springTravel; with the defaults these are
    /// 0.25 and 0.55.
    /// </summary>
    float minLength;
    Vector3 minLengthVector;
    float maxLength;
    Vector3 maxLengthVector;
    float lastLength;
    float springLength;
    float springVelocity;
    float springForce;
    float damperForce;

    [Header("Steering")]
    public float steerAngle;

    [Header("Wheel")]
    public float wheelRadius = 0.1f;
    public float indiceAdherence = 2;

    Vector3 suspensionForce;
    Vector3 wheelVelocityLS;
    /// <summary>
    /// Fx is recomputed on each contact, while Fy keeps the drive or brake value until an action is
    /// released.
    /// </summary>
    float Fx;
    float Fy;

    float wheelAngle;

    [Header("Raycast")]
    RaycastHit hit;
    Ray ray;

    [Header("Controls")]
    PlayerControls controls;

    [Header("Tests")]
    public float distancePercentage;
    public float rayLength;
    public bool groundTouch;

    public float acceleration;
    public float freinage;

    private void Awake()
    {
        // Handlers are attached here, before OnEnable enables the actions, so they are in place
        // before any callback can fire.
        controls = new PlayerControls();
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


    void Start()
    {
        // Taken from the hierarchy root, so every wheel pushes the same car body.
        rb = transform.root.GetComponent<Rigidbody>();
        // The first contact compares against the rest length, not 0.
        springLength = restLength;
    }

    void Update()
    {
        // Eases by steerTime times deltaTime of the remaining angle, for example 8 * 0.016 ≈ 0.13
        // per frame.
        wheelAngle = Mathf.Lerp(wheelAngle, steerAngle, steerTime * Time.deltaTime);
        transform.localRotation = Quaternion.Euler(Vector3.up * wheelAngle);

        minLength = restLength - springTravel;
        maxLength = restLength + springTravel;
        minLengthVector = new Vector3(0.0f, minLength, 0.0f);
        maxLengthVector = new Vector3(0.0f, maxLength, 0.0f);
    }

    void FixedUpdate()
    {
        ray = new Ray(transform.position, -transform.up);
        rayLength = maxLength + wheelRadius;

        if (Physics.Raycast(ray, out hit, rayLength))
        {
            // Compression fraction: a hit at distance 0 gives 1 and a hit at the full default ray
            // of 0.65 gives 0, so 0.325 gives 0.5.
            distancePercentage = 1f - (hit.distance / (maxLength + wheelRadius));
            distancePercentage = Mathf.Clamp(distancePercentage, 0f, 1f);
            groundTouch = true;
            target.position = hit.point;
            target.localRotation = Quaternion.FromToRotation(transform.up, hit.normal);


            lastLength = springLength;

            // Spring length excludes the wheel radius and is clamped to the travel limits, so with
            // the defaults it stays between 0.25 and 0.55.
            springLength = hit.distance - wheelRadius;
            springLength = Mathf.Clamp(springLength, minLength, maxLength);
            // Positive while compressing; shrinking 0.01 in a 0.02 s step gives 0.5, which becomes
            // an upward damper force of 800 * 0.5 = 400.
            springVelocity = (lastLength - springLength) / Time.fixedDeltaTime;

            // Pushes up when the spring is shorter than restLength and pulls down when it is
            // longer; for example, length 0.3 with fraction 0.5 gives 15000 * 0.5 * 0.1 = 750.
            springForce = springStiffness * distancePercentage * (restLength - springLength);

            damperForce = damperStiffness * springVelocity;
            suspensionForce = (springForce + damperForce) * transform.up;

            wheelVelocityLS = transform.InverseTransformDirection(rb.GetPointVelocity(hit.point)); //conversion de vélocités globales (Rigidbody) en velocités locales

            // Opposes the wheel's local forward velocity, with a size that grows with grip and
            // spring force.
            Fx = wheelVelocityLS.z * indiceAdherence * springForce;

            // All three forces act at the contact point, so they also apply torque to the body.
            rb.AddForceAtPosition(suspensionForce + Fy * -transform.right + Fx * -transform.forward, hit.point);
        }
        else
        {
            // Without contact no force is applied; target is parked 0.5 below the mount and
            // rayLength is zeroed for the gizmo until the next hit.
            groundTouch = false;
            if (!groundTouch)
            {
                rayLength = 0;
                target.position = ray.origin + -transform.up * 0.5f;

            }
        }
    }

    private void Acceleration()
    {
        Debug.Log("X");
        // Both release handlers set Fy to zero, so releasing either action clears whichever input
        // is active.
        Fy = 1f * acceleration;

    }

    private void AccelerationRelease()
    {
        Debug.Log("No X");
        Fy = 0f * acceleration;

    }

    private void Freinage()
    {
        Debug.Log("freinage");
        // Braking stores the negative of freinage, reversing the push that acceleration gives.
        Fy = -1f* freinage;

    }

    private void FreinageRelease()
    {
        Debug.Log("freinage");
        Fy = 0f * freinage;

    }

    private void OnDrawGizmos()
    {

        Debug.DrawRay(transform.position, -transform.up * rayLength, Color.blue);
    }

}
