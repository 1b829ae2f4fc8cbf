// Stand-in for the Unity engine: the frame loop, input, time, scenes, camera, light, animator,
// gizmos and the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The scene and its frame loop, which Unity runs by itself; here the host program and the
    /// tests call Frame.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<KeyValuePair<GameObject, int>> doomed = new List<KeyValuePair<GameObject, int>>();
        internal static int frame;
        internal static string sceneToLoad;
        static GameObject pressed;
        static bool wasDown;

        internal static IEnumerable<T> All<T>() => scene.SelectMany(g => g.GetComponents<T>());

        /// <summary>
        /// Runs one frame of 0.02 s and returns the name of the scene that a script loaded in it, or
        /// null; the old scene is then gone and the host builds the new one.
        /// </summary>
        public static string Frame()
        {
            List<MonoBehaviour> scripts = All<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start", null);
            }
            scripts.ForEach(s => s.Call("FixedUpdate", null));
            Physics.Step();
            bool down = Input.GetMouseButton(0);
            if (down && !wasDown && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
            {
                pressed = hit.collider.gameObject;
                pressed.Send("OnMouseDown", null);
            }
            if (!down && wasDown && pressed != null && scene.Contains(pressed))
            {
                pressed.Send("OnMouseUp", null);
            }
            wasDown = down;
            scripts.ForEach(s => s.Call("Update", null));
            foreach (KeyValuePair<GameObject, int> due in doomed.Where(d => d.Value <= frame).ToList())
            {
                doomed.Remove(due);
                scene.RemoveAll(g => Within(g.transform, due.Key.transform));
            }
            frame++;
            string loaded = sceneToLoad;
            if (loaded != null)
            {
                scene.Clear();
                doomed.Clear();
                sceneToLoad = null;
            }
            return loaded;
        }

        static bool Within(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
            {
                if (t == root)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public enum KeyCode
    {
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadMinus, KeypadPlus
    }

    /// <summary>
    /// What the keys, mouse buttons and axes answer is set by the host.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<string> keys = new HashSet<string>();
        public static readonly bool[] mouseButtons = new bool[3];
        public static float mouseX;
        public static float mouseY;
        public static Vector3 mousePosition;

        public static bool GetKey(string name) => keys.Contains(name);

        public static bool GetKey(KeyCode key) => keys.Contains(key.ToString());

        public static bool GetMouseButton(int button) => mouseButtons[button];

        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public class Light : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.All<Camera>().FirstOrDefault();

        /// <summary>
        /// Orthographic: one screen unit is one world unit along the camera's right and up, and 0 0
        /// is the middle of the screen.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position + transform.right * pos.x + transform.up * pos.y, transform.forward);
    }

    public static class Gizmos
    {
        public static Color color = new Color(1, 1, 1, 1);

        public static void DrawSphere(Vector3 center, float radius) => Draw("sphere " + center + " radius " + radius);

        public static void DrawLine(Vector3 from, Vector3 to) => Draw("line " + from + " to " + to);

        public static void DrawRay(Vector3 from, Vector3 direction) => Draw("ray " + from + " along " + direction);

        static void Draw(string shape) => Console.WriteLine("gizmo " + shape + " " + color);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }
    }
}
