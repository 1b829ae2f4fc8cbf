/*
 * Clicking this target sends attack, with yo as the argument, to each listed unit. When soldados
 * falls to zero or below, the target is moved to 500,500,500 and the manager is sent blueminus.
 */
using UnityEngine;

public class Attackorder : MonoBehaviour
{
    public GameObject[] tusunidades;
    public Attackorder yo;
    public int soldados;
    public GameObject manegerr;
    bool eliminado;

    void menosuno()
    {
        soldados--;

    }
    // Update is called once per frame
    void Update()
    {
        // eliminado makes this removal happen only once.
        if (soldados <= 0 && !eliminado)
        {
            transform.position = new Vector3(500, 500, 500);
            manegerr.SendMessage("blueminus");
            eliminado = true;
        }
    }
    private void OnMouseDown()
    {
        for (int i = 0; i < tusunidades.Length; i++)
        {
            
                tusunidades[i].SendMessage("attack",yo);
                print("asfqrq");
            
        }
    }
}
