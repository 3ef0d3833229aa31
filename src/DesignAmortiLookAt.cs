/*
 * Each frame aims this object at lookAtTarget, using bob's up axis as the roll reference.
 */
using UnityEngine;

public class DesignAmortiLookAt : MonoBehaviour
{
    public Transform lookAtTarget;
    public Transform bob;

    private void Update()
    {
        transform.LookAt(lookAtTarget, bob.transform.up);
    }
}
