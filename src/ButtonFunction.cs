/*
 * Each public method loops over tusunidades and sends one message name to every listed object. The
 * names match the left, right, forward, back, rotateleft and rotateright handlers in Unidad, which
 * flip a movement flag only while that unit is selected. A listed object with no matching method
 * makes SendMessage report an error.
 */
using UnityEngine;

public class ButtonFunction : MonoBehaviour
{
    public GameObject[] tusunidades;

    public void moveleft()
    {
        // Every listed unit gets the message, and the receiver decides whether its selection lets
        // it act.
        for (int i = 0; i < tusunidades.Length; i++)
        {

            tusunidades[i].SendMessage("left");
        }
    }
    public void moveright()
    {
        for (int i = 0; i < tusunidades.Length; i++)
        {

            tusunidades[i].SendMessage("right");
        }
        print("right");
    }

    public void moveforward()
    {
        for (int i = 0; i < tusunidades.Length; i++)
        {

            tusunidades[i].SendMessage("forward");
        }
        print("forward");
    }

    public void moveback()
    {
        for (int i = 0; i < tusunidades.Length; i++)
        {

            tusunidades[i].SendMessage("back");
        }
        print("back");
    }

    public void rotateleft()
    {
        for (int i = 0; i < tusunidades.Length; i++)
        {

            tusunidades[i].SendMessage("rotateleft");
        }
        print("rotateleft");
    }

    public void rotateright()
    {
        for (int i = 0; i < tusunidades.Length; i++)
        {

            tusunidades[i].SendMessage("rotateright");
        }
        print("rotateright");
    }
    
}
