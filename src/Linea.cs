using UnityEngine;

/// <summary>
/// Holds a column of soldiers; there is no per-frame behaviour.
/// </summary>
public class Linea : MonoBehaviour
{
    public Flocking[] columna;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
