using UnityEngine;



/// <summary>
/// Holds no behaviour; attaching it has no effect.
/// </summary>
public class TrackObject : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
