using UnityEngine;

public class POSICION : MonoBehaviour
{
    public POSICION[] CERCANOS; 
    public bool ocupado = false;
   
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Being private, it can be reached from outside only by message, such as SendMessage.
    /// </summary>
    private void ocupadoT()
    {
        ocupado = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
