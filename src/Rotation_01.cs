using UnityEngine;

/// <summary>
/// Rolls around local Z with Horizontal and moves along local X with Vertical.
/// </summary>
public class Rotation_01 : MonoBehaviour

{
    public float mySpeedRotation = 10f;
    public float mySpeedPosition = 10f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        float accelerationRotation = Input.GetAxis("Horizontal");
        float accelerationPosition = Input.GetAxis("Vertical");

        float rotationSpeed = accelerationRotation * mySpeedRotation;
        float positionSpeed = accelerationPosition * mySpeedPosition;

        transform.Rotate(0, 0, rotationSpeed * Time.deltaTime, Space.Self);
        // Not scaled by time, so speed depends on the fixed step rate: 10 units each step at full
        // input.
        transform.Translate(positionSpeed, 0, 0);

    }
}
