/*
 * Has only empty Start and Update methods, so attaching it adds no behaviour.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        
    }
}
