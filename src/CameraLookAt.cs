/*
 * Each physics step turns this object so its forward axis points at lookAtTarget.
 */
using UnityEngine;

public class CameraLookAt : MonoBehaviour
{
    public Transform lookAtTarget;

    private void FixedUpdate()
    {
        transform.LookAt(lookAtTarget);
    }
}
