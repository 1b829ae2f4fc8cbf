/*
 * Tests that load the "Gameplaytest1" scene, drive it with the same text commands the program
 * accepts, and then check the resulting objects, their positions and their private flags. Each
 * command goes through Game.Command in the order given, so a key, click or button press is
 * followed by "wait" commands that let time pass before the asserts. The tests find objects by
 * name in the scene, and Engine.scene is used for counts. Private fields are read through
 * reflection, and Game.current shows which scene a command loaded.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a scene with example/'s own code and drives it with typed commands, as the
/// program does.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Position that a side with no soldiers left is moved to; the battle tests compare against it
    /// exactly.
    /// </summary>
    static readonly Vector3 Parked = new Vector3(500, 500, 500);

    /// <summary>
    /// xUnit creates a new instance for every test, so each test starts from a freshly loaded
    /// scene.
    /// </summary>
    public JobTests()
    {
        Game.Load("Gameplaytest1");
    }

    /// <summary>
    /// Commands run strictly in order, so a "wait" placed after a key or click measures the effect
    /// of that input.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Game.Command(command);
        }
    }

    /// <summary>
    /// Looks up the object by its scene name and returns its component of type T; the name must
    /// exist in the loaded scene.
    /// </summary>
    static T Script<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Collects every object in Engine.scene that has a Flocking component whose division is named
    /// side, for example "red" or "blue".
    /// </summary>
    static Flocking[] Soldiers(string side) => Engine.scene.Select(g => g.GetComponent<Flocking>()).Where(f => f != null && f.division.name == side).ToArray();

    /// <summary>
    /// Reads a bool instance field by name, public or not, so the tests can check movement flags
    /// that the scripts do not expose.
    /// </summary>
    static bool Flag(object script, string name) => (bool)script.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(script);

    /// <summary>
    /// Passes when the two points are less than 0.01 apart and prints both vectors when they are
    /// not.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " expected, got " + actual);

    [Fact]
    public void MenuButtonsLoadTheScenesThatTheyName()
    {
        string[] scenes = { "Gameplaytest1", "Level2", "Level Snow", "Level 4 Night", "Level 5", "Level 6", "Level 7", "Level 8", "Level 9", "Level 10" };
        // Pairs level1 to level10 with the scenes above by index, so level3 loads "Level Snow". It
        // then adds start, start2 and Tutorial, which load Menu, Start and Tutorial.
        foreach (var (button, scene) in scenes.Select((s, i) => ("level" + (i + 1), s)).Append(("start", "Menu")).Append(("start2", "Start")).Append(("Tutorial", "Tutorial")))
        {
            Game.Load("Menu");
            // Clearing the current scene means the assert below can only pass if the button press
            // loaded the scene.
            Game.current = null;
            Run("ui BUTTON " + button);
            Assert.Equal(scene, Game.current);
        }
    }

    [Fact]
    public void CameraButtonsLeaveOnlyTheirMovementOnAndTurnItOffAgain()
    {
        string[] buttons = { "moveleft", "moveright", "moveforward", "moveback", "rotateleft", "rotateright", "focus", "zoomup", "zoomdown" };
        // flags[i] is the rig field that buttons[i] should switch on.
        string[] flags = { "_left", "_right", "_forward", "_back", "_rotateleft", "_rotateright", "_focus", "_zoomup", "_zoomdown" };
        CameraRTS rig = Script<CameraRTS>("camera");
        for (int i = 0; i < buttons.Length; i++)
        {
            Run("ui CamCanvas " + buttons[i]);
            // After each press exactly one flag is on, so a new button must also switch off the
            // one pressed before it.
            Assert.Equal(new[] { flags[i] }, flags.Where(f => Flag(rig, f)));
        }
        // zoomdown was the last button pressed, and pressing it again is expected to leave every
        // flag off.
        Run("ui CamCanvas zoomdown");
        Assert.DoesNotContain(flags, f => Flag(rig, f));
        Run("ui CamCanvas Menu");
        Assert.Equal("Menu", Game.current);
    }

    [Theory]
    [InlineData("key Keypad8 10", "moveforward", 0, 0, 1, 0)]
    [InlineData("key Keypad2 10", "moveback", 0, 0, -1, 0)]
    [InlineData("key Keypad6 10", "moveright", 1, 0, 0, 0)]
    [InlineData("key Keypad4 10", "moveleft", -1, 0, 0, 0)]
    [InlineData("key Keypad9 10", "rotateright", 0, 0, 0, 1)]
    [InlineData("key Keypad7 10", "rotateleft", 0, 0, 0, -1)]
    [InlineData("key KeypadPlus 10", "zoomdown", 0, -1, 0, 0)]
    [InlineData("key KeypadMinus 10", "zoomup", 0, 1, 0, 0)]
    [InlineData("key Keypad5 10", null, 0, 0, -1, 0)]
    [InlineData("drag 5 0 10", null, 0, 0, 0, 1)]
    public void TheCameraRigMovesByKeypadMouseAndButtons(string command, string button, int x, int y, int z, int turn)
    {
        // Every case runs its command in a fresh scene. When a button is named, the case runs a
        // second time in another fresh scene with that button plus nine steps of waiting, so
        // keypad and button must move the rig the same way.
        foreach (string[] commands in new[] { new[] { command }, new[] { "ui CamCanvas " + button, "wait 9" } }.Take(button == null ? 1 : 2))
        {
            Game.Load("Gameplaytest1");
            Run(commands);
            Transform rig = GameObject.Find("camera").transform;
            Vector3 moved = rig.position - new Vector3(0, 40, 0);
            // Only signs are compared, and values under 1e-4 count as 0. For example, Keypad8 must
            // give (0, 0, +1) for the offset and 0 for the turn, and Keypad5 is expected to move
            // the rig back along z.
            Assert.Equal(new[] { x, y, z, turn }, new[] { moved.x, moved.y, moved.z, rig.forward.x }.Select(v => Math.Abs(v) < 1e-4 ? 0 : Math.Sign(v)));
        }
    }

    [Fact]
    public void KeypadZeroFlipsTheViewLockAndMovingReleasesIt()
    {
        CameraRTS rig = Script<CameraRTS>("camera");
        Run("key Keypad0");
        Assert.True(Flag(rig, "lockview"));
        // The wait between the two presses lets the second Keypad0 press register as a new press,
        // which turns the lock off.
        Run("wait 1", "key Keypad0");
        Assert.False(Flag(rig, "lockview"));
        // Moving the rig with Keypad8 right after locking is expected to clear the lock again.
        Run("key Keypad0", "key Keypad8");
        Assert.False(Flag(rig, "lockview"));
        Run("key Keypad0 4");
        Assert.True(Flag(rig, "lockview"));
    }

    [Fact]
    public void TheRightMouseButtonTiltsAndTurnsTheCamera()
    {
        Transform eye = GameObject.Find("eye").transform;
        Run("drag 0 5");
        // A vertical drag of 5 tilts the view by π/18 (10 degrees), so forward becomes (0, -cos
        // 10°, -sin 10°).
        Near(new Vector3(0, -(float)Math.Cos(Math.PI / 18), -(float)Math.Sin(Math.PI / 18)), eye.forward);
        Game.Load("Gameplaytest1");
        eye = GameObject.Find("eye").transform;
        Run("drag 5 0");
        // A horizontal drag of 5 turns the view, giving an x part of sin 20° / 2 while the tilt
        // stays at 10 degrees.
        Near(new Vector3((float)Math.Sin(Math.PI / 9) / 2, -(float)Math.Cos(Math.PI / 18), -(float)Math.Pow(Math.Sin(Math.PI / 18), 2)), eye.forward);
    }

    [Fact]
    public void ClickingASquadSelectsAndLightsItAndClickingAgainDeselectsIt()
    {
        Unidad red = Script<Unidad>("red");
        // The red squad sits at (0, 7, -20), so clicking the ground point (0, -20) hits it.
        Run("click 0 -20");
        Assert.True(red._selected && red.light.enabled);
        Run("click 0 -20");
        Assert.False(red._selected || red.light.enabled);
    }

    [Fact]
    public void KeysMoveAndTurnTheSelectedSquad()
    {
        Unidad red = Script<Unidad>("red");
        // Holding w for 50 steps moves the squad 8 units, which is 0.16 per step, from z -20 to
        // -12.
        Run("click 0 -20", "key w 50");
        Near(new Vector3(0, 7, -12), red.transform.position);
        Run("key d 50");
        Near(new Vector3(8, 7, -12), red.transform.position);
        Run("key s 50", "key a 50");
        Near(new Vector3(0, 7, -20), red.transform.position);
        // Holding e for 45 steps turns the squad 90 degrees, which is 2 degrees per step, so it
        // faces +x.
        Run("key e 45");
        Near(new Vector3(1, 0, 0), red.transform.forward);
        // c sets continuous movement, and 50 steps of waiting then carry the squad forward 8 units
        // without a key being held.
        Run("key q 45", "key c", "wait 50");
        Assert.True(red._continuemov);
        Near(new Vector3(0, 7, -12), red.transform.position);
        Run("key w");
        Assert.False(red._continuemov);
        // Pressing c and then x leaves both continuous movement and patrol on.
        Run("key c 4", "key x 4");
        Assert.True(red._continuemov && red._patrol);
    }

    [Fact]
    public void SquadButtonsStartAMovementAndASecondPressStopsIt()
    {
        Unidad red = Script<Unidad>("red");
        Run("click 0 -20");
        // Each pair of presses lets one step pass, so a move button shifts the squad 0.16 units
        // and rotateleft turns it 2 degrees. rotateright expects facing 0 because it turns back
        // the 2 degrees left by the rotateleft row before it.
        foreach (var (button, flag, moved, facing) in new[]
        {
            ("moveforward", "_forward", new Vector3(0, 0, 0.16f), 0f), ("moveback", "_back", new Vector3(0, 0, -0.16f), 0f),
            ("moveleft", "_left", new Vector3(-0.16f, 0, 0), 0f), ("moveright", "_right", new Vector3(0.16f, 0, 0), 0f),
            ("rotateleft", "_rotateleft", new Vector3(), -(float)Math.Sin(Math.PI / 90)), ("rotateright", "_rotateright", new Vector3(), 0f),
        })
        {
            Vector3 start = red.transform.position;
            Run("ui ButtonFunction " + button);
            Assert.True(Flag(red, flag));
            Run("ui ButtonFunction " + button);
            Assert.False(Flag(red, flag));
            Near(moved, red.transform.position - start);
            Assert.Equal(facing, red.transform.forward.x, 3);
        }
    }

    [Fact]
    public void ASquadThatIsNotSelectedIgnoresKeysButtonsAndOrders()
    {
        Unidad red = Script<Unidad>("red");
        // With nothing selected, these keys, the ground click at (10, 5) and the enemy click at
        // (0, 20) must all have no effect.
        Run("key w 5", "key e 5", "click 10 5", "click 0 20");
        foreach (string button in new[] { "moveforward", "moveback", "moveleft", "moveright", "rotateleft", "rotateright" })
        {
            Run("ui ButtonFunction " + button);
        }
        Run("wait 5");
        Near(new Vector3(0, 7, -20), red.transform.position);
        Near(new Vector3(0, 0, 1), red.transform.forward);
        Assert.False(red._forward || red._back || red._left || red._right || red._rotateleft || red._rotateright);
    }

    [Fact]
    public void ClickingTheGroundMovesTheSelectedSquadThereAtHeightSeven()
    {
        // The clicked ground point (10, 5) becomes (10, 7, 5): the squad keeps height 7.
        Run("click 0 -20", "click 10 5");
        Near(new Vector3(10, 7, 5), GameObject.Find("red").transform.position);
    }

    [Fact]
    public void ClickingTheEnemyGroupSendsTheSelectedSquadOntoIt()
    {
        Run("click 0 -20", "click 0 20");
        Near(new Vector3(0, 7, 20), GameObject.Find("red").transform.position);
    }

    [Fact]
    public void SoldiersWalkToTheirSlotsAndStopThere()
    {
        // After the squad moves 8 units, 150 steps are allowed for each soldier to reach its slot
        // and stop.
        Run("click 0 -20", "key w 50", "wait 150");
        foreach (Flocking soldier in Soldiers("red"))
        {
            Assert.True(Vector3.Distance(soldier.transform.position, soldier.lugar.position) < 1, soldier.name);
            Assert.Equal(Flocking.STATE_LOOKAT, soldier.currentState);
            Assert.False(soldier.GetComponent<Animator>().parameters["Moving"]);
        }
    }

    [Theory]
    [InlineData("blue soldier 1", 9, 0, 20)]
    [InlineData("blue soldier 1", 9, 1, 15)]
    [InlineData("blue soldier 1", 9, 2, 15)]
    [InlineData("blue soldier 1", 9, 3, 10)]
    [InlineData("blue soldier 1", 10, 0, 20)]
    [InlineData("blue soldier 1", 10, 0, 3.5f)]
    [InlineData("red soldier 2", 8, 0, 20)]
    public void ASoldierChasesAnEnemyThatOneOfItsRaysSeesButNotAFriendOrLayerTen(string target, int layer, int ray, float reach)
    {
        Transform chaser = GameObject.Find("red soldier 1").transform;
        Vector3 start = new Vector3(50, 1, 50);
        // Ray 0 looks forward, rays 1 and 2 look to the sides, and ray 3 looks back. The enemy is
        // placed 2 units inside the reach given for that case: ray 3 with reach 10 puts it at (50,
        // 1, 42).
        Vector3 way = new[] { new Vector3(0, 0, 1), new Vector3(1, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 0, -1) }[ray];
        chaser.position = start;
        GameObject enemy = GameObject.Find(target);
        enemy.layer = layer;
        enemy.transform.position = start + way * (reach - 2);
        Run("wait 1");
        // Only an enemy on layer 9 is chased. Layer 10, and a friend on layer 8, leave the chaser
        // in its other state.
        Assert.Equal(layer == 9, chaser.GetComponent<Flocking>().currentState == Flocking.STATE_PURSUIT);
        // The target's life is still at its starting value after one step, which is 100 for the
        // red soldier and 20 for the blue one.
        Assert.Equal(layer == 8 ? 100 : 20, enemy.GetComponent<Flocking>().life);
        Run("wait 1");
        Assert.True(chaser.GetComponent<Rigidbody>().velocity.magnitude > 0);
    }

    [Fact]
    public void ASoldierStrikesALifeAFrameAndTheDeadLeaveBloodThatGoesAfterThreeSeconds()
    {
        Flocking blue = Script<Flocking>("blue soldier 1");
        Script<Flocking>("red soldier 1").transform.position = new Vector3(50, 1, 50);
        blue.transform.position = new Vector3(50, 1, 51.5f);
        blue.transform.forward = new Vector3(0, 0, 1);
        // Blue stands 1.5 units in front of the red soldier, so one step of striking takes its
        // life from 20 to 19.
        Run("wait 1");
        Assert.Equal(19, blue.life);
        // Nineteen more strikes bring the life to 0, and the dead soldier is removed and leaves 15
        // blood objects.
        Run("wait 19");
        Assert.Null(GameObject.Find("blue soldier 1"));
        Assert.Equal(15, Engine.scene.Count(g => g.GetComponent<LimpiarSangre>() != null));
        // At 50 steps a second, blood is still there after 150 steps and gone one step later.
        Run("wait 150");
        Assert.Equal(15, Engine.scene.Count(g => g.GetComponent<LimpiarSangre>() != null));
        Run("wait 1");
        Assert.DoesNotContain(Engine.scene, g => g.GetComponent<LimpiarSangre>() != null);
        Assert.Equal(14, Script<Attackorder>("blue").soldados);
        Assert.Equal(14, Script<estasmuerto>("blue").soldados);
    }

    [Fact]
    public void AnAttackThatThePlayerOrdersWinsTheBattleAndReturnsToTheMenu()
    {
        GameObject blue = GameObject.Find("blue");
        sender counts = Script<sender>("manager");
        Run("click 0 -20", "click 0 20");
        // Waits in chunks of 10 steps, for at most 1000 steps, until the battle loads the menu.
        for (int i = 0; i < 100 && Game.current != "Menu"; i++)
        {
            Run("wait 10");
        }
        Assert.Equal("Menu", Game.current);
        Assert.Equal(Parked, blue.transform.position);
        Assert.Equal(0, blue.GetComponent<Attackorder>().soldados);
        Assert.Equal(0, counts.blue);
        Assert.Equal(1, counts.red);
    }

    [Fact]
    public void ASideWithNoSoldiersLeftIsParkedAndCountedDownOnceAndLosingRedLoadsTheMenu()
    {
        GameObject blue = GameObject.Find("blue");
        GameObject red = GameObject.Find("red");
        sender counts = Script<sender>("manager");
        // Setting these counters by hand lets one dead soldier empty the blue side.
        counts.blue = 2;
        blue.GetComponent<Attackorder>().soldados = 1;
        Script<Flocking>("blue soldier 1").life = 0;
        Run("wait 3");
        Assert.Equal(Parked, blue.transform.position);
        // After moving blue back, blue must stay where it is and its counter must drop only once,
        // to 1.
        blue.transform.position = new Vector3(0, 7, 0);
        Run("wait 3");
        Assert.Equal(new Vector3(0, 7, 0), blue.transform.position);
        Assert.Equal(1, counts.blue);
        Array.ForEach(Soldiers("blue"), s => s.life = 0);
        Run("click 0 -20", "wait 3");
        Assert.Equal(Parked, blue.transform.position);
        // The blue side losing does not change the scene; only the red side losing loads the menu.
        Assert.Equal("Gameplaytest1", Game.current);
        Array.ForEach(Soldiers("red"), s => s.life = 0);
        Run("wait 3");
        Assert.Equal(Parked, red.transform.position);
        Assert.False(red.GetComponent<Unidad>()._selected);
        Assert.Equal(0, counts.red);
        Assert.Equal("Menu", Game.current);
    }

    [Fact]
    public void TheVipWalksForwardEightUnitsASecond()
    {
        Run("wait 50");
        // 50 steps make one second, in which the vip covers 8 units and ends at (40, 1, -32).
        Near(new Vector3(40, 1, -32), GameObject.Find("vip").transform.position);
    }

    [Fact]
    public void GizmosDrawEachWaypointWithLinesToItsNeighboursAndEachSoldiersSightRays()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured only while the gizmos draw and is restored before any assert,
        // so failure messages print normally.
        Console.SetOut(output);
        Run("gizmos");
        Console.SetOut(console);
        string[] lines = output.ToString().Split('\n');
        Assert.Contains("gizmo sphere (-30.00, 0.00, 40.00) radius 0.2 RGBA(1.000, 0.000, 0.000, 1.000)", output.ToString());
        Assert.Contains("gizmo line (-30.00, 0.00, 40.00) to (30.00, 0.00, 40.00) RGBA(0.000, 1.000, 0.000, 1.000)", output.ToString());
        // The test expects 3 spheres, 6 lines and 90 rays in the drawn output.
        Assert.Equal(new[] { 3, 6, 90 }, new[] { "sphere", "line", "ray" }.Select(shape => lines.Count(l => l.StartsWith("gizmo " + shape))));
        // One sight ray starts at a soldier position of (-4, 1, -18) and points along +z.
        Assert.Contains("gizmo ray (-4.00, 1.00, -18.00) along (0.00, 0.00, 1.00)", output.ToString());
    }
}
