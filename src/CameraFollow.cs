/*
 * Each physics step moves this object part of the way toward the target's position plus a fixed
 * offset, then turns it to face lookAtTarget.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform lookAtTarget;
    public Transform target;
    public float smoothSpeed;
    public Vector3 offset;

    private void FixedUpdate()
    {
        Vector3 desiredPosition = target.position + offset;
        // The blend fraction is smoothSpeed times deltaTime; for example 5 * 0.02 closes a tenth
        // of the remaining gap per step.
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed * Time.deltaTime);
        transform.position = smoothedPosition;
        transform.LookAt(lookAtTarget);
    }
}
