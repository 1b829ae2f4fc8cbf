/*
 * Menu loads the Menu scene. Each other method sends one command name to the single Camara object,
 * so some component on that object must define a method with that name. Unlike ButtonFunction, no
 * list of units is involved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CamCanvas : MonoBehaviour
{
    public GameObject Camara;
    public void Menu()
    {
        SceneManager.LoadScene("Menu");

    }
    public void moveleft()
    {
        
            
          Camara.SendMessage("left");
        
    }
    public void moveright()
    {
        
            
          Camara.SendMessage("right");
        
    }

    public void moveforward()
    {
        
            
          Camara.SendMessage("forward");
        
    }

    public void moveback()
    {
      
            
          Camara.SendMessage("back");
        
    }

    public void rotateleft()
    {
        
            
          Camara.SendMessage("rotateleft");
        
    }

    public void rotateright()
    {
       
            
          Camara.SendMessage("rotateright");
        
    }
    /// <summary>
    /// zoomup, zoomdown and focus have no unit counterpart, so only the camera handles them.
    /// </summary>
    public void zoomup()
    {
        
        Camara.SendMessage("zoomup");

    }

    public void zoomdown()
    {
        
        Camara.SendMessage("zoomdown");

    }

    public void focus()
    {
        
        Camara.SendMessage("focus");

    }

}
