/*
 * Each physics step translates the object from the arrow axes, then casts a 2-unit ray downward.
 * On a hit, objectToPlace is put at the hit point and eased toward the surface's tilt. Nothing is
 * moved when the ray misses.
 */
using UnityEngine;


public class Raycast_02 : MonoBehaviour
{
    public Transform objectToPlace;
    public float speedNormal;
    public float smoothNormalRotation = 90f;
    public Quaternion currentRotation;
    public float speed = 1.0f;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
          
    }

    void FixedUpdate()
    {
        float accelerationVertical = Input.GetAxis("Vertical");
          
        float  speedVertical = accelerationVertical * speed * Time.deltaTime;

         

        float accelerationHorizontal = Input.GetAxis("Horizontal");
        float speedHorizontal = accelerationHorizontal * speed * Time.deltaTime;



        // The move is in local space: vertical input moves along -X and horizontal input along +Z.
        transform.Translate(-speedVertical, 0, speedHorizontal);

        float step = speedNormal * Time.deltaTime;
        float rayLength = 2;
        Ray ray = new Ray(transform.position, -transform.up);
        RaycastHit hit;



        if (Physics.Raycast(ray, out hit, rayLength))
        {
            // This is the rotation that carries world up onto the surface normal, so objectToPlace
            // lies flat on the surface.
            currentRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
            objectToPlace.position = hit.point;
            // The blend fraction is step. With speedNormal 5 and a 0.02 s step, it covers 10% of
            // the remaining turn each physics step.
            objectToPlace.rotation = Quaternion.Lerp(objectToPlace.rotation, currentRotation, step);
            Debug.DrawLine(ray.origin, hit.point, Color.red);
        }

        else
        {
            Debug.DrawLine(ray.origin, ray.origin + ray.direction * rayLength, Color.green);

        }
    }
}
