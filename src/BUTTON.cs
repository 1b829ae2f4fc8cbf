/*
 * Each public method loads one fixed scene by name through SceneManager.LoadScene, which replaces
 * the current scene. Each name must match a scene added to the build settings, or the load fails.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BUTTON : MonoBehaviour
{
    /// <summary>
    /// level1 loads Gameplaytest1, not a scene named after the level number.
    /// </summary>
    public void level1()
    {

        SceneManager.LoadScene("Gameplaytest1");

        
    }
    public void level2()
    {
        SceneManager.LoadScene("Level2");

    }
    public void level3()

    {
        SceneManager.LoadScene("Level Snow");

    }
    public void level4()
    {
        SceneManager.LoadScene("Level 4 Night");


    }
    public void level5()

    {
        SceneManager.LoadScene("Level 5");

    }

    public void level6()

    {
        SceneManager.LoadScene("Level 6");

    }
    public void level7()

    {
        SceneManager.LoadScene("Level 7");

    }
    public void level8()

    {
        SceneManager.LoadScene("Level 8");

    }
    public void level9()

    {
        SceneManager.LoadScene("Level 9");

    }
    public void level10()

    {
        SceneManager.LoadScene("Level 10");

    }
    /// <summary>
    /// start loads the Menu scene and start2 loads the Start scene, so the two are not
    /// interchangeable.
    /// </summary>
    public void start()

    {
        SceneManager.LoadScene("Menu");

    }



    public void start2()

    {
        SceneManager.LoadScene("Start");

    }



    public void Tutorial()

    {
        SceneManager.LoadScene("Tutorial");

    }
}
