using UnityEngine;

public class LimpiarSangre : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Blood objects remove themselves after three seconds, so fifteen copies per death do not
        // pile up.
        Destroy(gameObject, 3);

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
