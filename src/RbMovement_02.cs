/*
 * Drives a Rigidbody from input-system actions and the horizontal axis. The action callbacks set
 * Fy, Update turns it into a force vector and moves a pivot sideways with steering, and
 * FixedUpdate pushes the body. The body is then swung around that pivot, and its speed and centre
 * of mass are updated.
 */
using UnityEngine;
using UnityEngine.InputSystem;

 

public class RbMovement_02 : MonoBehaviour
{
    public Rigidbody rb;

    public Vector3 moveVertical;

    public float speed = 50f;


    public float turnSpeed = 50f;

    public float smooth = 5.0f;

    public float tiltDistance = 2.0f;

    public float VitesseKmH;

    public Transform pivotPoint;

    public float pivotPointDistance;

    [Header("centerOfMass")]
    public Transform centerOfMass1;
    public Transform centerOfMass2;
    public Transform centerOfMass3;



    [Header("Controls")]
    private PlayerControls controls;

    /// <summary>
    /// Fy is 1 while accelerating, -1 while braking, and 0 after either release. The last event
    /// wins, so releasing one control clears the other as well.
    /// </summary>
    private float Fy = 0;

    void Awake()
    {

        controls = new PlayerControls();

        // The handlers are subscribed in Awake, which runs before OnEnable. OnEnable needs
        // controls to exist when it enables them.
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


    void Acceleration()
    {

        Debug.Log("X");

        Fy = 1f;

    }
    void AccelerationRelease()
    {

        Debug.Log("No X");

        Fy = 0f;

    }


    void Freinage()
    {

        Debug.Log("freinage");

        Fy = -1 ;
    }

    void FreinageRelease()
    {

        Debug.Log("freinage");

        Fy = 0  ;
    }




    void Start()
    {

        rb = GetComponent<Rigidbody>();

    }


    // Update is called once per frame
    void Update()
    {

        float accelerationPosition = Input.GetAxis("Horizontal");

        moveVertical = new Vector3(Fy, 0, 0);

        // The ±0.1 dead zone keeps the pivot centred (Z = 0) for small stick noise. Beyond it, the
        // pivot jumps fully to ±pivotPointDistance.
        if (accelerationPosition > 0.1f)
        {
            pivotPoint.localPosition = new Vector3(1f, 0.3f, pivotPointDistance);
        }

        else
        if (accelerationPosition < -0.1f)
        {
            pivotPoint.localPosition = new Vector3(1f, 0.3f, -pivotPointDistance);
        }

        else
        {
            pivotPoint.localPosition = new Vector3(1f, 0.3f, 0f);
        }

    }

    void FixedUpdate()
    {



        moveCharacter(moveVertical);
        



        // This is the yaw in degrees for this step. At full input with turnSpeed 50 and a 0.02 s
        // step, it is 1 degree.
        float direction = Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime;




        Quaternion rot = Quaternion.Euler(0.0f, direction, 0.0f);
       
       
        // Rotates the position around the pivot by the yaw step, and the heading with it; with the
        // pivot offset sideways the body swings around that side.
        rb.MovePosition(rot * (transform.position - pivotPoint.position) + pivotPoint.position);
        rb.MoveRotation(rot * transform.rotation);


        VitesseKmH = rb.velocity.magnitude * 3.6f;


        // The centre of mass is the sum of the three markers' local positions. It is set after the
        // force is added, so it takes effect for the next step.
        rb.centerOfMass = centerOfMass1.localPosition+ centerOfMass2.localPosition+ centerOfMass3.localPosition;

    }


        void moveCharacter(Vector3 force)
    {

        // The force is negated, so Fy = 1 pushes along local -X and braking (Fy = -1) pushes along
        // +X.
        rb.AddRelativeForce(force * -speed);


    }


}
