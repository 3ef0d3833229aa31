/*
 * Attaches this object to a named car with a ConfigurableJoint when K is held, and detaches it
 * when Space is held. Update reads the keys, sets the attached flag, then builds or destroys the
 * joint. createJoint must run before confJoint, because confJoint reads the joint component that
 * createJoint adds. Detaching also schedules the whole object's destruction 10 seconds later.
 * Attaching again within that time cancels it.
 */
using UnityEngine;

public class ConfJointTest : MonoBehaviour
{
    public bool attached;
    public GameObject car;
    public Rigidbody followThatObject;
    public ConfigurableJoint configurableJoint;
    private Vector3 targetConnectedAnchor;



    void Start()
    {

        car = GameObject.Find("car01_OK");

        followThatObject = car.GetComponent<Rigidbody>();

        attached = false;

        // This is the joint's connected anchor, in the car body's local space. Because
        // autoConfigure is turned off later, this offset is used as given.
        targetConnectedAnchor = new Vector3(1.4f, .9f, 0);


        if (followThatObject == null)
            Debug.LogError("'followThatObject' is not set!");
    }

    void Update()
    {
        // GetKey is true on every frame the key is held, so these blocks repeat each frame while a
        // key is down. Space is checked before K, so if both are held, the joint is rebuilt after
        // being destroyed.
        if (Input.GetKey("space"))
        {
            attached = false;
        }

        if (Input.GetKey("k"))
        {
            attached = true;
        }

        if (attached == false && Input.GetKey("space"))
        {
            Destroy(configurableJoint);

            // Each frame Space is held schedules another call. CancelInvoke at 84 clears all
            // pending calls.
            Invoke("DestroyMe", 10f);

            this.configurableJoint = null;


        }

        if (attached == true && Input.GetKey("k"))
        {

            // The object is snapped onto the car before the joint exists. With anchor zero, the
            // joint then holds this pivot at the car's local (1.4, 0.9, 0) from where it starts.
            createJoint();
            confJoint();
            CancelInvoke("DestroyMe");


        }
    }

     

    public void FixedUpdate()
    {

    }

    void DestroyMe()
    {

        Destroy(gameObject);
    }

    void createJoint()
    {
        transform.position = followThatObject.transform.position;
        transform.rotation = followThatObject.transform.rotation;
        
        // The check prevents a second joint from being added while K is held over several frames.
        if (gameObject.GetComponent<ConfigurableJoint>() == null)
            gameObject.AddComponent(typeof(ConfigurableJoint));
    }

    void confJoint()
    {

        configurableJoint = gameObject.GetComponent<ConfigurableJoint>();
        configurableJoint.connectedBody = followThatObject;

        configurableJoint.anchor = Vector3.zero;

        configurableJoint.autoConfigureConnectedAnchor = false;
        configurableJoint.connectedAnchor = targetConnectedAnchor;



        configurableJoint.xMotion = ConfigurableJointMotion.Locked;
        configurableJoint.yMotion = ConfigurableJointMotion.Locked;
        configurableJoint.zMotion = ConfigurableJointMotion.Locked;
        configurableJoint.angularXMotion = ConfigurableJointMotion.Limited;
        configurableJoint.angularYMotion = ConfigurableJointMotion.Limited;
        configurableJoint.angularZMotion = ConfigurableJointMotion.Locked;



        float angularLimitX = 5;
        float angularLimitUpperY = 20;
        float angularLimitYZSpringStrength = 500;
        float angularLimitYZSpringDamping = 80;

        SoftJointLimit angularXlimitHigh;
        angularXlimitHigh = new SoftJointLimit();

        // SoftJointLimitSpring, SoftJointLimit and JointDrive are structs. Editing a local copy
        // changes nothing until it is assigned back to the joint.
        SoftJointLimitSpring angularLimitYZspring = configurableJoint.angularYZLimitSpring;
        JointDrive angularXDrive;
        angularXDrive = new JointDrive();

        angularXlimitHigh.limit = angularLimitX;
        configurableJoint.highAngularXLimit = angularXlimitHigh;

        // Reusing one struct works because each assignment copies it. The X limit becomes -5 to +5
        // degrees, and the Y limit becomes ±20 degrees.
        angularXlimitHigh.limit = -angularLimitX;
        configurableJoint.lowAngularXLimit = angularXlimitHigh;

        angularXlimitHigh.limit = angularLimitUpperY;
        configurableJoint.angularYLimit = angularXlimitHigh;

        angularLimitYZspring.spring = angularLimitYZSpringStrength;
        // The spring is assigned first and the damper second, so the final value carries both
        // (500, 80).
        configurableJoint.angularYZLimitSpring = angularLimitYZspring;
        angularLimitYZspring.damper = angularLimitYZSpringDamping;
        configurableJoint.angularYZLimitSpring = angularLimitYZspring;
        configurableJoint.rotationDriveMode = RotationDriveMode.Slerp;
        angularXDrive.positionSpring = 1000;
        angularXDrive.positionDamper = 80;
        angularXDrive.maximumForce = 3.4f;

        configurableJoint.angularXDrive = angularXDrive;
        configurableJoint.projectionMode = JointProjectionMode.PositionAndRotation;
        configurableJoint.enableCollision = true;
    }







}
