/*
 * Each physics step eases this object toward the target's position plus a world-space offset and
 * toward the target's rotation, with separate rates for position and rotation.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform lookAtTarget;
    public Transform target;
    public float smoothSpeedPosition;
    public float smoothSpeedRotation;
    public Vector3 offset;

    private void FixedUpdate()
    {
        Vector3 desiredPosition = target.position + offset;
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeedPosition * Time.deltaTime);
        transform.position = smoothedPosition;

        Quaternion desiredRotation = target.rotation;
        // Quaternion.Lerp clamps its factor, so once rate times deltaTime reaches 1 the rotation
        // snaps to the target.
        Quaternion smoothedRotation = Quaternion.Lerp(transform.rotation, desiredRotation, smoothSpeedRotation * Time.deltaTime);
  
        transform.rotation = smoothedRotation;
    }

}
