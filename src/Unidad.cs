/*
 * Controls one player unit. Clicking toggles selection and its light, and only a selected unit
 * reacts to keys or to the direction flags that the message handlers flip. FixedUpdate moves or
 * turns the unit each physics step. The c key toggles continuous forward motion and the x key
 * toggles _patrol. When soldados, lowered by menosuno, reaches zero or below, the unit is
 * deselected, moved to 500,500,500, and the manager is sent redminus once.
 */
using UnityEngine;

public class Unidad : MonoBehaviour
{
    public Transform lugar;
    /// <summary>
    /// _selected gates attack, the toggle handlers and all key and flag handling in FixedUpdate.
    /// </summary>
    public  bool _selected;
    /// <summary>
    /// _continuemov moves the unit forward even while it is unselected. Any direction or rotation
    /// input from a selected unit clears it.
    /// </summary>
    public bool _continuemov;
    /// <summary>
    /// _patrol is toggled by x and cleared by any movement input.
    /// </summary>
    public bool _patrol;
    public int soldados;
    /// <summary>
    /// The direction flags act like held keys: once a message turns one on, it moves the unit every
    /// step until it is turned off.
    /// </summary>
    public bool _left;
    public bool _right;
    public bool _forward;
    public bool _back;
    public bool _rotateleft;
    public bool _rotateright;
    bool eliminado;
    // c and x as they were at the last physics step, so that a held key flips its flag only once.
    bool cheld;
    bool xheld;
    public GameObject manegerr;
    /// <summary>
    /// light shows the selection state and must be assigned, because OnMouseDown uses it on every
    /// click.
    /// </summary>
    public Light light;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Each click flips the selection and the light together, so the two stay in step.
    /// </summary>
    private void OnMouseDown()
    {
        if (_selected == true)
        {
            _selected = false;
            light.enabled = false;
        }
        else
        {
            _selected = true;
            light.enabled = true;
        }
    }

    void menosuno()
    {
        soldados--;
        
    }

    /// <summary>
    /// Sent by Attackorder with itself as the argument. A selected unit jumps straight to that
    /// object's position, and an unselected unit ignores the call. The parameter hides the lugar
    /// field.
    /// </summary>
    public void attack(Attackorder lugar)
    {
        if (_selected == true)
        {
            transform.position = lugar.transform.position;
        }
       
    }

    void Patrol()
    {

    }
    /// <summary>
    /// Toggle handlers reached from ButtonFunction. Each flips its flag only while the unit is
    /// selected. A flag left on when the unit is deselected moves it again as soon as it is
    /// reselected.
    /// </summary>
    void left()
    {
        if(_selected == true)
        {
            if (_left == true)
            {
                _left = false;
            }
            else
            {
                _left = true;
            }
        }
    }

    void right()
    {
        if (_selected == true)
        {
        if (_selected == true)
        {
            if (_right == true)
            {
                _right = false;
            }
            else
            {
                _right = true;
            }
        }
        }
    }

    void forward()
    {
        if (_selected == true)
        {
            if (_forward == true)
            {
                _forward = false;
            }
            else
            {
                _forward = true;
            }
        }
    }

    void back()
    {
        if (_selected == true)
        {
            if (_back == true)
            {
                _back = false;
            }
            else
            {
                _back = true;
            }
        }
    }

    void rotateleft()
    {
        if (_selected == true)
        {
            if (_rotateleft == true)
            {
                _rotateleft = false;
            }
            else
            {
                _rotateleft = true;
            }
        }
    }

    void rotateright()
    {
        if (_selected == true)
        {
            if (_rotateright == true)
            {
                _rotateright = false;
            }
            else
            {
                _rotateright = true;
            }
        }
    }
    /// <summary>
    /// Runs every step whether or not the unit is selected, at 8 units per second along forward.
    /// </summary>
    void continuemov()
    {
        if (_continuemov == true)
        {
            

            transform.position += transform.forward * 8f * Time.deltaTime;
        }
    }

    void FixedUpdate()
    {
        // eliminado keeps redminus from being sent every step. The unit is moved far away rather
        // than destroyed.
        if (soldados <= 0 && !eliminado)
        {
            _selected = false;
            transform.position = new Vector3(500, 500, 500);
            manegerr.SendMessage("redminus");
            eliminado = true;
        }
        Patrol();
        continuemov();



        if (_selected == true)
        {
            // The w and a checks are independent, so both can apply in one step. For example,
            // forward plus left moves the unit diagonally at about 11.3 units per second.
            if (Input.GetKey("w") || _forward == true)
            {
                _patrol = false;
                _continuemov = false;
                transform.position += transform.forward * 8f * Time.deltaTime;
            }
            if (Input.GetKey("a") || _left == true)
            {
                _patrol = false;
                _continuemov = false;
                transform.position -= transform.right * 8f * Time.deltaTime;

            }
            // From d onward the checks form one else-if chain, so holding d blocks e, s, q, c and
            // x in that step.
            if (Input.GetKey("d") || _right == true)
            {
                _patrol = false;
                _continuemov = false;
                transform.position += transform.right * 8f * Time.deltaTime;

            }
            else if (Input.GetKey("e") || _rotateright == true)
            {
                _patrol = false;
                _continuemov = false;
                // Rotates 2 degrees per physics step, not scaled by time. At the default 50 steps
                // per second, that is 100 degrees per second.
                transform.Rotate(0f, 2, 0f);

            }
            else if (Input.GetKey("s") || _back == true)
            {
                _patrol = false;
                _continuemov = false;
                transform.position -= transform.forward * 8f * Time.deltaTime;

            }
            else if (Input.GetKey("q") || _rotateleft == true)
            {
                _patrol = false;
                _continuemov = false;
                transform.Rotate(0f, -2, 0f);

            }
            else if (Input.GetKey("c"))
            {

                // On the first step c is down, this starts continuous motion if it is off and
                // stops it if it is on.
                if (cheld == false && _continuemov == false)
                {
                    _continuemov = true;
                }
                else if (cheld == false)
                {
                    _continuemov= false;
                }

            }
            else if (Input.GetKey("x"))
            {

                if (xheld == false && _patrol == false)
                {
                    _patrol = true;
                }
                else if (xheld == false)
                {
                    _patrol = false;
                }

            }

        }
        // These are recorded after the checks and even while the unit is unselected. A key already
        // held when the unit becomes selected therefore does not toggle anything.
        cheld = Input.GetKey("c");
        xheld = Input.GetKey("x");
    }

}
