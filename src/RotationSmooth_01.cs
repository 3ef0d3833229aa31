/*
 * Eases the local yaw toward the horizontal axis times tiltAngle degrees, at a rate of smooth per
 * second, so centring the stick returns it to zero.
 */
using UnityEngine;

public class RotationSmooth_01 : MonoBehaviour
{
    
    public float smooth = 5.0f;
    public float tiltAngle = 60.0f;


   
 

    void FixedUpdate()
    {
        float direction = Input.GetAxis("Horizontal") * tiltAngle;
        Quaternion target = Quaternion.Euler(0, direction, 0);
        transform.localRotation = Quaternion.Slerp(transform.localRotation, target, Time.deltaTime * smooth);





    }
}
