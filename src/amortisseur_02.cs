/*
 * Each physics step casts a short ray down this transform. On a hit, it adds a small upward force
 * at the contact and then sets the root body's velocity to numVforce along this transform's up.
 * The assignment replaces whatever velocity the body had.
 */
using UnityEngine;

public class amortisseur_02 : MonoBehaviour
{
    private Rigidbody rb;

    public float numVforce = 10;

    public float numFpforce = 1;

    public float rayLength = 0.5f;
    public Vector3 vForce;

    public Vector3 fpForce;

    

    private RaycastHit hit;


    private Ray ray;

    // Start is called before the first frame update
    void Start()
    {
        rb = transform.root.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void FixedUpdate()
    {
        ray = new Ray(transform.position, -transform.up);


        if (Physics.Raycast(ray, out hit, rayLength))
        {

            fpForce = numFpforce * transform.up;
            rb.AddForceAtPosition(fpForce, hit.point);


            // The velocity is set directly, so with the default 10 the body leaves at 10 units per
            // second upward on every step the ray hits.
            rb.velocity = transform.up * numVforce;


        }


        Debug.DrawRay(ray.origin, ray.direction * rayLength, Color.blue);
    }



    void OnDrawGizmos()
    {

        Gizmos.color = Color.red;
        // hit keeps the last successful raycast, so the sphere stays at the last contact point
        // after the ray stops hitting.
        Gizmos.DrawSphere(hit.point, 0.01f);
    }
}
