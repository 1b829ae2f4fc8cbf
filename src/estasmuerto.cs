using UnityEngine;

public class estasmuerto : MonoBehaviour
{

    public int soldados;
    // Start is called before the first frame update
    void Start()
    {
        // Start sets the count to 15 whatever the inspector holds.
        soldados = 15;
    }

    void menosuno()
    {
        soldados--;

    }

    // Update is called once per frame
    void Update()
    {
        // There is no flag here, so the position is reset every frame once the count reaches zero.
        if (soldados <= 0)
        {
            transform.position = new Vector3(500, 500, 500);
        }


    }
}
