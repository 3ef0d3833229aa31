/*
 * Each physics step sets the body's centre of mass to the sum of three marker transforms' local
 * positions, so moving the markers moves it.
 */
using UnityEngine;


public class ChariotFollow : MonoBehaviour
{

    private Rigidbody rb;

    public Transform centerOfMass1;
    public Transform centerOfMass2;
    public Transform centerOfMass3;

    void Start()
    {
     rb = GetComponent<Rigidbody>();

    }

    // Update is called once per frame
    void FixedUpdate()
    {

        rb.centerOfMass = centerOfMass1.localPosition + centerOfMass2.localPosition + centerOfMass3.localPosition;
    }
}
