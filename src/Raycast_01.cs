/*
 * Each frame casts a 10-unit ray along the object's up axis. While it hits, the object moves
 * toward target at speed units per second; otherwise it moves back toward origin. The ray is drawn
 * red on a hit and green otherwise.
 */
using UnityEngine;


public class Raycast_01 : MonoBehaviour
{
    public Vector3 target;
    public Vector3 current;
    public Vector3 origin;
    public float speed = 1.0f;
    void Start()
    {

    }


    void Update()
    {

         

        current = transform.position;
        Ray ray = new Ray(transform.position, transform.up);
        RaycastHit hit;


        if (Physics.Raycast(ray, out hit, 10))
        {
          
            transform.position = Vector3.MoveTowards(current, target, speed * Time.deltaTime);
            Debug.DrawLine(ray.origin, hit.point, Color.red);
        }

        else 
        {

            Debug.DrawLine(ray.origin, ray.origin + ray.direction * 10, Color.green);
            transform.position = Vector3.MoveTowards(current, origin, speed * Time.deltaTime);



        }
    }
}
