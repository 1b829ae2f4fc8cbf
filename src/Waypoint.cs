/*
 * Editor gizmos for a waypoint graph: a red sphere of radius 0.2 at this waypoint and a green line
 * to each entry in neighbourNodes.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    

    public Waypoint[] neighbourNodes;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 0.2f); 

        Gizmos.color = Color.green;
        

        for (int i = 0; i < neighbourNodes.Length; i++)
        {
            Gizmos.DrawLine(transform.position, neighbourNodes[i].transform.position);
        }
    }
}
