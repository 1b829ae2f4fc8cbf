/*
 * Moves and turns an RTS-style camera on each physics step from numeric keypad keys, the right
 * mouse button and nine public command flags. Each toggle method turns one flag on after clearing
 * all nine, or turns it off if it was already set. FixedUpdate reads the keys and flags on every
 * step. The four planar moves push the Rigidbody with forces, while turning, the Keypad 5 backstep
 * and vertical moves write the transform directly. Any movement clears lockview, which Keypad 0 or
 * the focus flag toggles.
 */
using UnityEngine;

public class CameraRTS : MonoBehaviour
{
    /// <summary>
    /// Toggled by Keypad 0 or _focus in FixedUpdate, and set false by every movement branch there.
    /// </summary>
    bool lockview;
    // Keypad 0 as it was at the last physics step, so that holding it flips lockview only once.
    bool focusheld;

    /// <summary>
    /// Command flags, each combined by OR with its keypad key in FixedUpdate; while one stays true,
    /// its action repeats on every physics step.
    /// </summary>
    public bool _left;
    public bool _right;
    public bool _forward;
    public bool _back;
    public bool _rotateleft;
    public bool _rotateright;
    public bool _focus;
    public bool _zoomup;
    public bool _zoomdown;

    int power;

    Rigidbody rigid;

	// Use this for initialization
	void Start ()
    {
        // Fetched once here and used by FixedUpdate for the four planar moves, so the GameObject
        // needs a Rigidbody or those AddForce calls meet a null reference.
        rigid = GetComponent<Rigidbody>();
	}

    /// <summary>
    /// A second call turns _left off; otherwise all nine flags are cleared before _left is set, so
    /// only _left ends up true. The other eight toggle methods follow the same pattern for their
    /// own flag.
    /// </summary>
    private void left()
    {
        if (_left)
        {
            _left = false;
        }
        else
        {
            _left = false;
            _right = false;
            _forward = false;
            _back = false;
            _rotateleft = false;
            _rotateright = false;
            _focus = false;
            _zoomup = false;
            _zoomdown = false;
            _left = true;
        }
    }

    private void right()
    {
        if (_right)
        {
            _right = false;
        }
        else
        {
            _left = false;
            _right = false;
            _forward = false;
            _back = false;
            _rotateleft = false;
            _rotateright = false;
            _focus = false;
            _zoomup = false;
            _zoomdown = false;
            _right = true;
        }
    }

    private void forward()
    {
        if (_forward)
        {
            _forward = false;
        }
        else
        {
            _left = false;
            _right = false;
            _forward = false;
            _back = false;
            _rotateleft = false;
            _rotateright = false;
            _focus = false;
            _zoomup = false;
            _zoomdown = false;
            _forward = true;
        }
    }

    private void back()
    {
        if (_back)
        {
            _back = false;
        }
        else
        {
            _left = false;
            _right = false;
            _forward = false;
            _back = false;
            _rotateleft = false;
            _rotateright = false;
            _focus = false;
            _zoomup = false;
            _zoomdown = false;
            _back = true;
        }
    }

    private void rotateleft()
    {
        if (_rotateleft)
        {
            _rotateleft = false;
        }
        else
        {
            _left = false;
            _right = false;
            _forward = false;
            _back = false;
            _rotateleft = false;
            _rotateright = false;
            _focus = false;
            _zoomup = false;
            _zoomdown = false;
            _rotateleft = true;
        }
    }

    private void rotateright()
    {
        if (_rotateright)
        {
            _rotateright = false;
        }
        else
        {
            _left = false;
            _right = false;
            _forward = false;
            _back = false;
            _rotateleft = false;
            _rotateright = false;
            _focus = false;
            _zoomup = false;
            _zoomdown = false;
            _rotateright = true;
        }
    }
    /// <summary>
    /// FixedUpdate checks _focus with no edge detection, so leaving it true flips lockview on every
    /// physics step.
    /// </summary>
    private void focus()
    {
        if (_focus)
        {
            _focus = false;
        }
        else
        {
            _left = false;
            _right = false;
            _forward = false;
            _back = false;
            _rotateleft = false;
            _rotateright = false;
            _focus = false;
            _zoomup = false;
            _zoomdown = false;
            _focus = true;
        }
    }
    private void zoomup()
    {
        if (_zoomup)
        {
            _zoomup = false;
        }
        else
        {
            _left = false;
            _right = false;
            _forward = false;
            _back = false;
            _rotateleft = false;
            _rotateright = false;
            _focus = false;
            _zoomup = false;
            _zoomdown = false;
            _zoomup = true;
        }
    }
    private void zoomdown()
    {
        if (_zoomdown)
        {
            _zoomdown = false;
        }
        else
        {
            _left = false;
            _right = false;
            _forward = false;
            _back = false;
            _rotateleft = false;
            _rotateright = false;
            _focus = false;
            _zoomup = false;
            _zoomdown = false;
            _zoomdown = true;
        }
    }

    void FixedUpdate ()
    {
        if (Input.GetMouseButton(1))
        {
            // Mouse X is this step's horizontal mouse movement, doubled into degrees of yaw about
            // the local Y axis.
            var h = 2.0f * Input.GetAxis("Mouse X");
            transform.Rotate(0.0f, h, 0.0f);
        }

        // Keypad 0 counts only on the step it goes down: focusheld still holds the previous step's
        // state, so holding the key toggles lockview once.
        if ((Input.GetKey(KeyCode.Keypad0) && !focusheld) || _focus)
        {
            if (lockview)
            {
                lockview = false;
            }
            else
            {
                lockview = true;
            }
        }
        // Stored after the check so that the next step compares against this one.
        focusheld = Input.GetKey(KeyCode.Keypad0);

        // These checks run after the lockview toggle, so any move in the same step overwrites the
        // toggle's result with false.
        if (Input.GetKey(KeyCode.Keypad8) || _forward)
        {
            // A force of 20 in the default Force mode, so speed builds up over steps and depends
            // on mass and drag rather than being a fixed rate.
            rigid.AddForce(transform.forward * 20);
            lockview = false;
        }
        if (Input.GetKey(KeyCode.Keypad2) || _back)
        {
            rigid.AddForce(-transform.forward * 20);
            lockview = false;
        }
        if (Input.GetKey(KeyCode.Keypad5))
        {
            // Moves the transform directly, bypassing physics. Inside FixedUpdate, Time.deltaTime
            // is the fixed step, so at Unity's default 0.02 s this is 0.4 units back per step.
            transform.position -= transform.forward * 20 * Time.deltaTime;
            lockview = false;
        }
        if (Input.GetKey(KeyCode.Keypad6) || _right)
        {
            rigid.AddForce(transform.right * 20);
            lockview = false;
        }

        if (Input.GetKey(KeyCode.Keypad4) || _left)
        {
            rigid.AddForce(-transform.right * 20);
            lockview = false;
        }
        if (Input.GetKey(KeyCode.Keypad9) || _rotateright)
        {
            // Turns 1.5 degrees per physics step with no time scaling; at 50 steps per second that
            // is 75 degrees per second.
            transform.Rotate(0.0f, 1.5f, 0.0f);
            lockview = false;
        }
        if (Input.GetKey(KeyCode.Keypad7) || _rotateleft)
        {
            transform.Rotate(0.0f, -1.5f, 0.0f);
            lockview = false;
        }
        if (Input.GetKey(KeyCode.KeypadPlus) || _zoomdown)
        {
            // KeypadPlus or _zoomdown lowers the camera along its own up axis at 14 units per
            // second, which is 0.28 units per step at 0.02 s.
            transform.position -= transform.up * 14 * Time.deltaTime;
            lockview = false;
        }
        if (Input.GetKey(KeyCode.KeypadMinus) || _zoomup)
        {
            transform.position += transform.up * 14 * Time.deltaTime;
            lockview = false;
        }
    }
}
