// The host's part, which Unity does for a real game: builds the scenes in code, with the scripts of
// src/ joined as in the editor, runs frames on the engine stand-in and turns the commands typed on
// standard input into keys, mouse and button presses.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Loads the menu scene, then hands each line read from standard input to Game.Command until input
// ends. Load fills Engine.scene with objects and their scripts. Command sets keys, mouse buttons
// or axes in the static Input fields, runs frames through Frames and then resets them. Frames
// drives Engine.Frame and rebuilds the scene through Load whenever a frame returns a scene name.
// The show and gizmos commands read the scene back by reflection.
Game.Load("Menu");
string line;
while ((line = Console.ReadLine()) != null)
{
    Game.Command(line);
}

public static class Game
{
    /// <summary>
    /// Soldiers per squad; Squad lays them out five to a row, so 15 gives three rows.
    /// </summary>
    public const int Soldiers = 15;
    /// <summary>
    /// Names the key command accepts: eight letters plus each KeyCode name; any other name falls
    /// through to unknown command.
    /// </summary>
    static readonly string[] Keys = "w a s d q e c x".Split(' ').Concat(Enum.GetNames<KeyCode>()).ToArray();

    /// <summary>
    /// The scene that is loaded now.
    /// </summary>
    public static string current;

    /// <summary>
    /// Builds the scene name: the menu for "Menu" and "Start", the level for any other name.
    /// </summary>
    public static void Load(string name)
    {
        current = name;
        Engine.scene.Clear();
        if (name == "Menu" || name == "Start")
        {
            new GameObject("menu").AddComponent<BUTTON>();
            return;
        }
        GameObject manager = new GameObject("manager");
        sender counts = manager.AddComponent<sender>();
        counts.blue = 1;
        counts.red = 1;

        GameObject terrain = new GameObject("terrain");
        terrain.layer = 10;
        BoxCollider ground = terrain.AddComponent<BoxCollider>();
        // With height 1 and centre at y −0.5 the slab spans y −1 to 0, so the ground's top face is
        // at y 0.
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(200, 1, 200);

        GameObject rig = new GameObject("camera");
        rig.transform.position = new Vector3(0, 40, 0);
        rig.AddComponent<Rigidbody>().drag = 2;
        rig.AddComponent<CameraRTS>();
        GameObject eye = Child(rig, "eye", new Vector3());
        // Turned 90 degrees about x, the eye looks straight down with its up along world +z, so a
        // screen point (x, y) becomes a downward ray over world (x, z). While the rig is at its
        // start, click 0 -20 meets the red squad's box top at y 8 before any soldier (top at y 2)
        // or the ground.
        eye.transform.Rotate(90, 0, 0);
        eye.AddComponent<Camera>();
        eye.AddComponent<lookcamra>();
        new GameObject("camera buttons").AddComponent<CamCanvas>().Camara = rig;

        GameObject blood = new GameObject("blood");
        blood.AddComponent<LimpiarSangre>();
        // Taken out of Engine.scene, the blood object's script never runs in a frame, yet each
        // soldier's Flocking.Sangre still holds it.
        Engine.scene.Remove(blood);

        // Red at z −20 facing +z and blue at z 20 facing −z face each other 40 units apart.
        GameObject red = Squad("red", 8, new Vector3(0, 7, -20), new Vector3(0, 0, 1), blood, 100);
        Unidad unidad = red.AddComponent<Unidad>();
        unidad.soldados = Soldiers;
        unidad.manegerr = manager;
        unidad.light = red.AddComponent<Light>();
        unidad.light.enabled = false;
        terrain.AddComponent<Terrainmousedetector>().tusunidades = new[] { red };
        new GameObject("squad buttons").AddComponent<ButtonFunction>().tusunidades = new[] { red };

        GameObject blue = Squad("blue", 9, new Vector3(0, 7, 20), new Vector3(0, 0, -1), blood, 20);
        Attackorder order = blue.AddComponent<Attackorder>();
        order.tusunidades = new[] { red };
        order.yo = order;
        order.soldados = Soldiers;
        order.manegerr = manager;
        blue.AddComponent<estasmuerto>().soldados = Soldiers;

        GameObject vip = new GameObject("vip");
        vip.transform.position = new Vector3(40, 1, -40);
        vip.AddComponent<Vip>();

        Waypoint[] waypoints = new Waypoint[3];
        // The waypoints stand at x −30, 0 and 30, since i 0 gives 30·0 − 30; the next loop gives
        // each the other two as neighbours, so every pair is linked.
        for (int i = 0; i < waypoints.Length; i++)
        {
            waypoints[i] = Child(null, "waypoint " + (i + 1), new Vector3(30 * i - 30, 0, 40)).AddComponent<Waypoint>();
        }
        foreach (Waypoint waypoint in waypoints)
        {
            waypoint.neighbourNodes = waypoints.Where(other => other != waypoint).ToArray();
        }
    }

    /// <summary>
    /// A squad on its own layer: a box to click, a formation slot a soldier in a grid two units
    /// apart at soldier height, a point ahead that they face, and its soldiers at their slots.
    /// </summary>
    static GameObject Squad(string name, int layer, Vector3 position, Vector3 facing, GameObject blood, int life)
    {
        GameObject squad = new GameObject(name);
        squad.layer = layer;
        squad.transform.position = position;
        squad.transform.forward = facing;
        squad.AddComponent<BoxCollider>().size = new Vector3(10, 2, 6);
        // Being a child, this point turns with the squad: for blue at (0, 7, 20) facing −z, local
        // (0, −6, 10) lands at world (0, 1, 10).
        GameObject ahead = Child(squad, name + " direccion", new Vector3(0, -6, 10));
        for (int i = 0; i < Soldiers; i++)
        {
            // Column i % 5 gives x −4 to 4 and row i / 5 gives z 2, 0 or −2; i 7 gives local (0,
            // −6, 0), which is world (0, 1, −20) for red.
            GameObject slot = Child(squad, name + " slot " + (i + 1), new Vector3(2 * (i % 5) - 4, -6, 2 - 2 * (i / 5)));
            slot.AddComponent<POSICION>();
            GameObject soldier = new GameObject(name + " soldier " + (i + 1));
            soldier.layer = layer;
            // The soldier is not parented, so it starts on its slot but does not follow the
            // squad's transform.
            soldier.transform.position = slot.transform.position;
            soldier.transform.forward = facing;
            Flocking flocking = soldier.AddComponent<Flocking>();
            flocking.division = squad;
            flocking.lugar = slot.transform;
            flocking.direccion = ahead.transform;
            flocking.Vision = soldier.transform;
            flocking.Sangre = blood;
            flocking.speed = 30;
            flocking.rotspeed = 10;
            flocking.life = life;
            flocking.ATTACKDISTANCE = 2;
            soldier.AddComponent<Animator>();
            soldier.AddComponent<Rigidbody>().drag = 6;
            // On a soldier at y 1 this box spans y 0 to 2 and only touches the ground, which
            // Overlaps does not count, so Physics.Step does not stop it moving across the ground.
            soldier.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        }
        return squad;
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        // The parent is set first because the parent setter keeps the world position; a
        // localPosition set before it would not end up relative to the parent.
        child.transform.parent = parent?.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// Carries out one typed command; see the README.
    /// </summary>
    public static void Command(string line)
    {
        // Dropping empty entries keeps extra spaces from shifting arguments; a blank line leaves
        // no words, so FirstOrDefault gives null and the command ends at unknown command.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "key" when words.Length > 1 && Keys.Contains(words[1]):
                    Input.keys.Add(words[1]);
                    // Runs one frame unless a count follows, as in key w 10.
                    Frames(words.Length > 2 ? int.Parse(words[2]) : 1);
                    Input.keys.Remove(words[1]);
                    break;
                case "drag" when words.Length > 2:
                    Input.mouseButtons[1] = true;
                    Input.mouseX = float.Parse(words[1]);
                    Input.mouseY = float.Parse(words[2]);
                    Frames(words.Length > 3 ? int.Parse(words[3]) : 1);
                    Input.mouseButtons[1] = false;
                    Input.mouseX = Input.mouseY = 0;
                    break;
                case "click" when words.Length > 2:
                    // Two frames are needed: Engine.Frame sends OnMouseDown in the frame where
                    // button 0 goes down and OnMouseUp in the frame where it comes back up, to the
                    // object the camera ray hit.
                    Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                    Input.mouseButtons[0] = true;
                    Frames(1);
                    Input.mouseButtons[0] = false;
                    Frames(1);
                    break;
                case "ui" when words.Length > 2:
                    // Takes the first script in the scene whose class name matches; its public
                    // instance method is then called with no arguments, as a button would.
                    MonoBehaviour script = Scripts().FirstOrDefault(s => s.GetType().Name == words[1]);
                    MethodInfo method = script?.GetType().GetMethod(words[2], BindingFlags.Public | BindingFlags.Instance);
                    if (method == null)
                    {
                        Console.WriteLine("no button " + words[1] + " " + words[2]);
                        break;
                    }
                    method.Invoke(script, null);
                    Frames(1);
                    break;
                case "wait" when words.Length > 1:
                    Frames(int.Parse(words[1]));
                    break;
                case "show" when words.Length > 1:
                    // Show matches by prefix, so show red soldier 1 also lists red soldiers 10 to
                    // 15.
                    Show(string.Join(" ", words.Skip(1)));
                    break;
                case "gizmos":
                    foreach (MonoBehaviour s in Scripts())
                    {
                        s.GetType().GetMethod("OnDrawGizmos", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(s, null);
                    }
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (FormatException)
        {
            Console.WriteLine("not a number in: " + line);
        }
    }

    static MonoBehaviour[] Scripts() => Engine.scene.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();

    /// <summary>
    /// Runs frames; when a script has loaded a scene, builds it.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Engine.Frame has already emptied the scene when it returns a name; Load builds the
            // new one, and the frames left run in it.
            string loaded = Engine.Frame();
            if (loaded != null)
            {
                Console.WriteLine("scene " + loaded);
                Load(loaded);
            }
        }
    }

    static void Show(string name)
    {
        GameObject[] found = Engine.scene.Where(g => g.name.StartsWith(name)).ToArray();
        if (found.Length == 0)
        {
            Console.WriteLine("nothing named " + name);
        }
        foreach (GameObject g in found)
        {
            Console.WriteLine(g.name + " at " + g.transform.position + " facing " + g.transform.forward);
            foreach (Component c in g.GetComponents<Component>())
            {
                // Scripts show their public instance fields, while lights, animators and bodies
                // show one value each; other components, such as Transform, colliders and Camera,
                // give null and print nothing.
                string state = c is MonoBehaviour
                    ? string.Join(" ", c.GetType().GetFields().Where(f => !f.IsStatic).Select(f => f.Name + "=" + Format(f.GetValue(c))))
                    : c is Light light ? "enabled=" + light.enabled
                    : c is Animator animator ? string.Join(" ", animator.parameters.Select(p => p.Key + "=" + p.Value))
                    : c is Rigidbody body ? "velocity=" + body.velocity
                    : null;
                if (state != null)
                {
                    Console.WriteLine("  " + c.GetType().Name + " " + state);
                }
            }
        }
    }

    /// <summary>
    /// Objects and components print as their object's name, arrays element by element and null as
    /// none, so a one-squad list shows [red].
    /// </summary>
    static string Format(object value) => value is GameObject g ? g.name
        : value is Component c ? c.gameObject.name
        : value is Array a ? "[" + string.Join(", ", a.Cast<object>().Select(Format)) + "]"
        : value?.ToString() ?? "none";
}
