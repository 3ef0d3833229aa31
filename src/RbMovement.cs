/*
 * Drives a Rigidbody from the input axes. Update captures the axes; FixedUpdate applies them as a
 * relative force, turns the transform with the horizontal axis, and records the speed in km/h.
 */
using UnityEngine;

 

public class RbMovement : MonoBehaviour
{
    public Rigidbody rb;

    public Vector3 movement;

    public float speed = 1000.0f;

    public float mySpeedRotation = 10f;

    public float VitesseKmH;

 

   void Start()
    {

        rb = GetComponent<Rigidbody>();

    }


    // Update is called once per frame
    void Update()
    {

         

        // Vertical input goes into X and horizontal input into Y. The force at 529 is negated, so
        // full vertical input pushes along local -X.
        movement = new Vector3(Input.GetAxis("Vertical"), Input.GetAxis("Horizontal"), 0);


    }

    void FixedUpdate()
    {

        // The magnitude is in m/s, and 3.6 converts it to km/h. For example, 10 m/s gives 36.
        VitesseKmH = rb.velocity.magnitude * 3.6f;

         
        moveCharacter(movement);
       


        float accelerationPosition = Input.GetAxis("Horizontal");
        float accelerationRotation = accelerationPosition * mySpeedRotation;
      
         
        // The horizontal axis times mySpeedRotation is in degrees per second. At full input with
        // the default 10, this yaws 0.2 degrees per 0.02 s step.
        transform.Rotate(0, accelerationRotation * Time.deltaTime, 0, Space.Self);
 
    }


        void moveCharacter(Vector3 direction)
    {

        rb.AddRelativeForce(direction * -speed);


    }


}
