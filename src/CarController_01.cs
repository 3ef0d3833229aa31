/*
 * Runs the car's steering, speed cap and body-damage logic on a Rigidbody that is pushed by the
 * amortisseur_01 suspensions in wheels. FixedUpdate measures speed, caps it, shrinks the turn
 * radius as speed rises and raycasts from the rear wing detector. Update reads the Horizontal
 * axis, turns that radius into separate Ackermann angles for the two front wheels, and writes them
 * into each wheel's steerAngle. Trigger callbacks set fkCameraSwitch while the car is inside an
 * FKCameraSwitch-tagged volume, and CameraFollow01 reads this flag to change camera mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarController_01 : MonoBehaviour
{
    Rigidbody rb;
    public amortisseur_01[] wheels;

    [Header("Car specs")]
    public float wheelBase = 2f;
    public float rearTrack = 1f;
    public float minTurnRadius = 2f;
    public float maxTurnRadius = 40f;
    public float maxSpeedMS = 80f; 
    /// <summary>
    /// Computed by turnRadiusStiffness each physics step and read by Update for the Ackermann
    /// angles.
    /// </summary>
    public float currentTurnRadius;

    public Transform centerOfMass1;
    public Transform centerOfMass2;
    public Transform centerOfMass3;


    [Header("Inputs")]

    public float steerInput;
    public float ackermannAngleLeft;
    public float ackermannAngleRight;

    [Header("Speed")]
    public float vitesseKmH;
    public float vitesseMS;
    public float pourcentageVitesseKmH;

    [Header("Text")]
    public Text displayVitesseKmh; 

    [Header("carosserie")]
    public GameObject aileR;
    public GameObject aileRDestroyVersion;
    public GameObject aileRDetector;
    public bool aileRDestroy;
    public float rayLength;
    Ray ray;
    RaycastHit hit;

    public ParticleSystem particleSpeedEffect;


    [Header("Camera actvity")]
    public bool fkCameraSwitch;


    void Start()
    {
        rb = GetComponent<Rigidbody>(); 
        DisplayText();
        fkCameraSwitch = false;
    }

     void Update()
    {
        steerInput = Input.GetAxis("Horizontal");

        if (steerInput > 0f)
        {
            // Worked example with wheelBase 2, rearTrack 1, radius 10 and full right input: the
            // left (outer) wheel gets atan(2/10.5) ≈ 10.8° and the right (inner) wheel gets
            // atan(2/9.5) ≈ 11.9°, so the inner wheel turns sharper.
            ackermannAngleLeft = Mathf.Rad2Deg * Mathf.Atan(wheelBase / (currentTurnRadius + (rearTrack / 2))) * steerInput;
            ackermannAngleRight = Mathf.Rad2Deg * Mathf.Atan(wheelBase / (currentTurnRadius - (rearTrack / 2))) * steerInput;  
        }
        else if (steerInput < 0f)
        {
            // This mirrors the right turn: the right wheel is now outer and gets the larger
            // radius, and the negative input makes both angles negative.
            ackermannAngleLeft = Mathf.Rad2Deg * Mathf.Atan(wheelBase / (currentTurnRadius - (rearTrack / 2))) * steerInput;
            ackermannAngleRight = Mathf.Rad2Deg * Mathf.Atan(wheelBase / (currentTurnRadius + (rearTrack / 2))) * steerInput;
        }
        else
        {
            ackermannAngleLeft = 0f;
            ackermannAngleRight = 0f;
        }

        
        // Only wheels flagged front-left or front-right receive an angle; other wheels keep their
        // current steerAngle.
        foreach(var wheel in wheels)
        {
            if(wheel.wheelFrontLeft)
            {
                wheel.steerAngle = ackermannAngleLeft;
            }
            if(wheel.wheelFrontRight)
            {
                wheel.steerAngle = ackermannAngleRight;
            }
        }

        // Uses the speed measured in the last FixedUpdate.
        if(vitesseKmH > 170)
        {
            particleSpeedEffect.Play();
        }
        else
        {
            particleSpeedEffect.Stop();
        }
    }

    void FixedUpdate()
    {
        // Velocity is in metres per second, so multiplying by 3.6 gives km/h, rounded for display;
        // for example, 25 m/s shows as 90.
        vitesseKmH = rb.velocity.magnitude * 3.6f;
        vitesseKmH = Mathf.Round(vitesseKmH);

        vitesseMS = rb.velocity.magnitude;

        // Rescales velocity to length maxSpeedMS while keeping its direction; with the default 80
        // this caps speed at 288 km/h.
        if(rb.velocity.magnitude > maxSpeedMS)
        {
             rb.velocity = rb.velocity.normalized * maxSpeedMS;
        }

        // The center of mass is the sum of three child local positions. It is rewritten every
        // physics step, so moving those transforms shifts the balance while running.
        rb.centerOfMass = centerOfMass1.localPosition + centerOfMass2.localPosition + centerOfMass3.localPosition; 

        turnRadiusStiffness();

        DisplayText();

        ray = new Ray(aileRDetector.transform.position, aileRDetector.transform.forward);

        // The wing breaks only when something lies within rayLength ahead of the detector and
        // speed is above 30 km/h; the broken version is shown and then destroyed after 15 seconds.
        if(Physics.Raycast(ray, out hit, rayLength) && vitesseKmH > 30f)
        {       
            aileRDestroyVersion.SetActive(true);  
            Destroy(aileRDestroyVersion, 15f);
            Destroy(aileR);
            aileRDetector.SetActive(false);
            // With rayLength at zero, later raycasts cover no distance, so the break sequence does
            // not repeat.
            rayLength = 0f;
            Debug.Log("hit");
        }
    }

    /// <summary>
    /// Stay sets the flag on each physics step inside the volume and Exit clears it, so the flag
    /// tracks whether the car is currently inside.
    /// </summary>
    private void OnTriggerStay(Collider colliderStay)
    {
        if(colliderStay.gameObject.tag == "FKCameraSwitch")
        {
            fkCameraSwitch = true;
            Debug.Log(">>> Stay <<<");
        }
    }

    private void OnTriggerExit(Collider colliderExit)
    {
        if(colliderExit.gameObject.tag == "FKCameraSwitch")
        {
            fkCameraSwitch = false;
            Debug.Log(">>> Exit <<<");
        }
    }

    private void turnRadiusStiffness()
    {
        // Inverted speed fraction: 0 m/s gives 1 and maxSpeedMS gives 0, and the Lerp maps 1 to
        // minTurnRadius. For example, 40 of 80 m/s gives Lerp(40, 2, 0.5) = 21.
        pourcentageVitesseKmH = 1.0f - (vitesseMS / maxSpeedMS);
        pourcentageVitesseKmH = Mathf.Clamp(pourcentageVitesseKmH, 0f, 1f);
        currentTurnRadius = Mathf.Lerp(maxTurnRadius, minTurnRadius, pourcentageVitesseKmH);
    }

    private void DisplayText()
    {
        displayVitesseKmh.text = vitesseKmH.ToString() + " Kmh";
    }

    private void OnDrawGizmos()
    {
        Debug.DrawLine(aileRDetector.transform.position, aileRDetector.transform.position + aileRDetector.transform.forward * rayLength, Color.red);
    }
}
