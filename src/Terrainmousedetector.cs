/*
 * On mouse release over this object, casts a ray from the main camera through the cursor. If the
 * ray hits something on this object's layer, every selected unit in tusunidades is placed at the
 * hit point's x and z, with its height fixed at 7.
 */
using UnityEngine;

public class Terrainmousedetector : MonoBehaviour
{

    public GameObject[] tusunidades;

    private void OnMouseUp()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            if(gameObject.layer == hit.collider.gameObject.layer)
            {
        
        for (int i = 0; i < tusunidades.Length; i++)
        {
            // Every listed object needs a Unidad component, because its _selected is read
            // directly.
            if(tusunidades[i].gameObject.GetComponent<Unidad>()._selected == true)
            {
            tusunidades[i].gameObject.transform.position = hit.point;
            tusunidades[i].gameObject.transform.position = new Vector3(hit.point.x, 7,hit.point.z);
            }
        }
                


                

            }
        }
    }
}
