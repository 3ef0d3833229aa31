/*
 * Each physics step casts a 10-unit ray down the object's local -Y and moves the object straight
 * onto the hit point. It also logs the hit distance. A miss only draws the ray green.
 */
using UnityEngine;

public class Raycast_03 : MonoBehaviour
{
    public Vector3 current;
    public Vector3 origin;
    public float speed = 1.0f;


    
  void Start()
  {
    }

    void FixedUpdate()
    {

        current = transform.position;

        Ray ray = new Ray(transform.position, -transform.up);

        


        RaycastHit hit;

      

        if (Physics.Raycast(ray, out hit, 10))
        {

            
            transform.position = hit.point;

            // The current field is overwritten here with the hit distance on Y, replacing the
            // position stored at 301.
            current = new Vector3(0, hit.distance, 0);


            Debug.DrawLine(ray.origin, hit.point, Color.red);

            Debug.Log(hit.distance);

        }

         

         
        else 
        {

            Debug.DrawLine(ray.origin, ray.origin + ray.direction * 10, Color.green);



        }
    }
}
