/*
 * Drives a chase camera for the car. Each frame, Update copies the four suspensions' ground
 * contact and the car controller's camera-switch flag into public bools. From these it picks two
 * modes: a world-space offset when all four wheels are airborne, and look-at rotation unless the
 * car is inside an FKCameraSwitch trigger. FixedUpdate then eases position toward the chosen point
 * and rotation toward either the look-at direction or the car's rotation times offsetRotation.
 * Start finds car01_OK and amortisseur_RR, _RL, _FR and _FL by name; if any is missing,
 * GameObject.Find returns null and the GetComponent call throws.
 */
using UnityEngine;
 
public class CameraFollow01 : MonoBehaviour
{
    [Header("Set Targets")]
    public Transform lookAtTarget;
    public Transform target;

    public Transform carTransform;

    /// <summary>
    /// Filled in Start by name lookup and polled every frame for groundTouch.
    /// </summary>
    amortisseur_01 amortisseurRR;
    amortisseur_01 amortisseurRL;
    amortisseur_01 amortisseurFR;
    amortisseur_01 amortisseurFL;

    [Header("Amortisseurs Touch The Ground")]
    public bool amortisseurRR_TouchGround;
    public bool amortisseurRL_TouchGround;
    public bool amortisseurFR_TouchGround;
    public bool amortisseurFL_TouchGround;

    CarController_01 CarController01;

    [Header("OnTriggerStay FKCameraSwitch")]
    public bool autoFKCameraSwitch;

    [Header("Switch Forward Kinematic to Inverse Kinematic Look At")]
    public bool activeLookAt;
    /// <summary>
    /// Composed onto the car's rotation when look-at is off.
    /// </summary>
    public Quaternion offsetRotation;
    public float smoothSpeedRotation = 6f;
    /// <summary>
    /// Current look-at blend rate. FixedUpdate ramps it from 4 up to 20 while look-at is active and
    /// resets it to 4 otherwise, so each switch back to look-at starts with a gentle turn.
    /// </summary>
    public float laSmoothSpeedRotation = 4f;
    /// <summary>
    /// Growth of laSmoothSpeedRotation per second; at 10 it climbs from 4 to the cap of 20 in 1.6
    /// seconds.
    /// </summary>
    public float timerSpeed = 10f;

    [Header("Switch Local Position to World Position Target")]
    public bool activeWorldPosition;
    public Vector3 offsetLocalPosition;
    public Vector3 offsetWorldPosition;
    public float smoothSpeedPosition = 5f;
    
    /// <summary>
    /// Kept as fields so OnDrawGizmos can draw the last computed target point and look direction.
    /// </summary>
    Vector3 desiredPosition;
    Quaternion desiredRotation;   
    Vector3 lTargetDir;

    void Start()
    {
        carTransform = GameObject.Find("car01_OK").GetComponent<Transform>();
        amortisseurRR = GameObject.Find("amortisseur_RR").GetComponent<amortisseur_01>();
        amortisseurRL = GameObject.Find("amortisseur_RL").GetComponent<amortisseur_01>();
        amortisseurFR = GameObject.Find("amortisseur_FR").GetComponent<amortisseur_01>();
        amortisseurFL = GameObject.Find("amortisseur_FL").GetComponent<amortisseur_01>();
        activeLookAt = true;
        activeWorldPosition = false;

        CarController01 = GameObject.Find("car01_OK").GetComponent<CarController_01>();
    }

  void Update()
    {
        amortisseurRR_TouchGround = amortisseurRR.groundTouch;
        amortisseurRL_TouchGround = amortisseurRL.groundTouch;
        amortisseurFR_TouchGround = amortisseurFR.groundTouch;
        amortisseurFL_TouchGround = amortisseurFL.groundTouch;

        // Only with no wheel on the ground does the offset become world-space, which ignores the
        // target's rotation; with any wheel grounded the offset is applied in the target's local
        // frame.
        if(amortisseurRR_TouchGround == false && 
        amortisseurRL_TouchGround == false && 
        amortisseurFR_TouchGround == false && 
        amortisseurFL_TouchGround == false)
        {
            activeWorldPosition = true;
        }
        else
        {
            activeWorldPosition = false;
        }

        autoFKCameraSwitch = CarController01.fkCameraSwitch;

        if(autoFKCameraSwitch == true)
        {
            activeLookAt = false;
        }
        else
        {
            activeLookAt = true;
        }
    }

    private void FixedUpdate()
    {
        if(activeWorldPosition)
        {
            desiredPosition = target.position + offsetWorldPosition;
        }
        else
        {
            // TransformPoint turns the offset with the target, so the camera keeps its place
            // relative to the target as it rotates.
            desiredPosition = target.TransformPoint(offsetLocalPosition);
        }

        Vector3 smoothedPosition = Vector3.Lerp(transform.localPosition, desiredPosition, smoothSpeedPosition * Time.deltaTime);
        transform.localPosition = smoothedPosition;

        if(activeLookAt)
        {
            laSmoothSpeedRotation += Time.deltaTime * timerSpeed;
            laSmoothSpeedRotation = Mathf.Clamp(laSmoothSpeedRotation, 4f, 20f);

            lTargetDir = lookAtTarget.position - transform.position;
            // The direction is measured from the camera's current world position, so the look
            // rotation is recomputed as the camera moves.
            transform.rotation = Quaternion.Lerp(transform.localRotation, Quaternion.LookRotation(lTargetDir), laSmoothSpeedRotation * Time.deltaTime);
        }
        else
        {               
            laSmoothSpeedRotation = 4f;
            // In this mode the rotation copies the car's orientation composed with offsetRotation
            // instead of aiming at a point.
            desiredRotation = carTransform.rotation * offsetRotation;
            Quaternion smoothedRotation = Quaternion.Lerp(transform.localRotation, desiredRotation, smoothSpeedRotation * Time.deltaTime);
            transform.rotation = smoothedRotation;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        // Cyan marks the point the camera moves toward; yellow marks the point one look-direction
        // vector away from the camera.
        Gizmos.DrawSphere(desiredPosition, 0.1f);

        
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position + lTargetDir, 0.1f);

    }
}
