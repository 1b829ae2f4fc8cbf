using UnityEngine;

/// <summary>
/// Holds a list of soldiers only; Start and Update do nothing.
/// </summary>
public class Eliminador : MonoBehaviour
{
    public Flocking[] unidadtotal;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
