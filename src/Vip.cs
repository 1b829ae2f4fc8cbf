using UnityEngine;

public class Vip : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        // Moves forward 8 units per second regardless of frame rate, with no stopping condition.
        transform.position += transform.forward * 8f * Time.deltaTime;
    }
}
