/*
 * Tests drive a game scene frame by frame through Scene.Step commands and check possession,
 * battery drain, gadget actions, router infection, the enemy's patrol and chase, audio, the camera
 * and the timer. The game's Console output is captured, so played sounds, scene loads and warnings
 * are checked as text. Each test gets a fresh Scene, and state such as Engine.hasQuit and
 * Engine.loadedScene is read as static. The drain checks show that a number in a Step command
 * counts frames: 27 frames of turning leave 873/900 of the battery, one 900th per frame.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using cakeslice;
using UnityEngine;
using Xunit;

// The world and the scripts' events are static: one test at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
    /// <summary>
    /// Not readonly, because the gadget test replaces the scene for each gadget it tries.
    /// </summary>
    private Scene scene = new Scene();
    private readonly StringWriter output = new StringWriter();

    public JobTests() {
        // Sends the game's Console writes, such as "sound Name …" lines and warnings, into output.
        Console.SetOut(output);
    }

    /// <summary>
    /// Tests compare this against multiples of 1/900, the drain of one frame.
    /// </summary>
    private float Fill {
        get { return scene.batteryFill.fillAmount; }
    }

    private GameObject Device(string name) {
        return scene.devices.Find(device => device.name == name);
    }

    private static GameObject Part(GameObject device, string name) {
        // Searches the device and its descendants and yields null when no part matches, which the
        // blender check relies on.
        return device.GetComponentsInChildren<Transform>().FirstOrDefault(part => part.name == name)?.gameObject;
    }

    /// <summary>
    /// Returns only what was written since the previous call, then clears it; calls that ignore the
    /// result just discard earlier output.
    /// </summary>
    private string Said() {
        string said = output.ToString();
        output.GetStringBuilder().Clear();
        return said;
    }

    /// <summary>
    /// Puts the device just ahead of the host, where the reach trigger takes it, and presses fire.
    /// </summary>
    private void Possess(string name) {
        Device(name).transform.position = scene.Host().transform.position + new Vector3(0, 0, 1);
        // The empty frame comes before the fire frame so the device is already in reach when fire
        // is pressed.
        scene.Step("");
        scene.Step("fire");
    }

    private static void Near(Vector3 expected, Vector3 actual) {
        // Allows 0.01 of distance and reports both vectors on failure.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " expected, was " + actual);
    }

    [Fact]
    public void FireTakesOverTheDeviceInReach() {
        GameObject blender = Device("Blender"), car = Device("Car");
        // 31 frames of jumping bring the car into reach; Said drops the jump sounds so only the
        // switch sound is checked.
        scene.Step("jump 31");
        Said();
        scene.Step("fire");

        Assert.Same(car, scene.Host());
        Assert.Equal(Global.TAG_PLAYER, car.tag);
        Assert.True(car.GetComponent<InteractableObject>().possessedObject.activeSelf);
        Assert.False(car.GetComponent<InteractableObject>().normalObject.activeSelf);
        Assert.DoesNotContain(car.GetComponentsInChildren<Outline>(), outline => outline.enabled);
        // Both effect roots get their first child switched on under the new host.
        Assert.True(Part(car, "BluetoothRange").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Part(car, "SwitchEffect").transform.GetChild(0).gameObject.activeSelf);
        Assert.StartsWith("sound SwitchPlayer ", Said());
        Assert.Same(car.transform, GameObject.Find("CameraRig").GetComponent<CameraFollow>().target);

        Assert.True(blender.GetComponent<InteractableObject>().normalObject.activeSelf);
        Assert.False(blender.GetComponent<InteractableObject>().possessedObject.activeSelf);
        Assert.Null(Part(blender, "BluetoothRange"));
        Assert.Equal(Global.TAG_INACCESSABLE, blender.tag);
        Assert.Null(blender.transform.parent);
        // Uses the == operator rather than Assert.Null, so any equality overload on the type
        // decides, as with Unity's destroyed objects.
        Assert.True(blender.GetComponent<PlayerMovement>() == null);
    }

    [Fact]
    public void ReachHoldsOnlyTheFirstDeviceUntilItLeaves() {
        // Nothing is in reach yet, so fire keeps the Blender and prints nothing.
        scene.Step("fire");
        Assert.Equal("Blender", scene.Host().name);
        Assert.Equal(Global.TAG_PLAYER, Device("Blender").tag);
        Assert.Equal("", Said());

        Outline fridge = Device("Fridge").GetComponentInChildren<Outline>(), car = Device("Car").GetComponentInChildren<Outline>();
        Device("Fridge").transform.position = new Vector3(0, 0, 1);
        scene.Step("");
        Device("Car").transform.position = new Vector3(0, 0, -1);
        scene.Step("");
        // The fridge entered reach first and keeps color 1; the car, entering later, stays at 0.
        Assert.Equal(1, fridge.color);
        Assert.Equal(0, car.color);

        Device("Car").transform.position = new Vector3(0, 0, 6);
        scene.Step("");
        Assert.Equal(1, fridge.color);
        // Once the fridge is out of reach its color becomes 2 and fire possesses nothing.
        Device("Fridge").transform.position = new Vector3(0, 0, 8.6f);
        scene.Step("fire");
        Assert.Equal(2, fridge.color);
        Assert.Equal("Blender", scene.Host().name);
    }

    [Fact]
    public void TurningTurnsHostAndCameraAndDrainsEachFrame() {
        scene.Step("left 27");
        Transform host = scene.Host().transform, camera = GameObject.Find("Camera").transform;
        // 27 turning frames make a quarter turn from +z to -x.
        Near(new Vector3(-1, 0, 0), host.forward);
        Near(new Vector3(-1, 0, 0), camera.forward);
        // The camera's local offset (0, 2, -4), turned by the quarter turn, lands at host + (4, 2,
        // 0).
        Near(host.position + new Vector3(4, 2, 0), camera.position);
        Assert.Equal(873f / 900, Fill, 1e-4f);
    }

    [Fact]
    public void EachGadgetPushesPaysSoundsAndDropsPressesDuringItsGate() {
        // Bodies of mass 2: an impulse halves, a velocity change does not.
        var gadgets = new (string name, Vector3 push, float cost, string sound, int gateFrames)[] {
            ("Blender", new Vector3(0, 2.5f, 2.5f), 20, "Mixer", 30),
            ("Car", new Vector3(0, 0, 4), 0.5f, "Rccar", 2),
            ("Cleaner", new Vector3(0, 2.5f, 2.5f), 20, "Cleaner", 3),
            ("Fridge", new Vector3(0, 1.5f, 1.5f), 30, "Fridge", 30),
            ("Handy", new Vector3(0, 1.5f, 1.5f), 20, "Phone", 30),
            ("Lamp", new Vector3(0, 3.5f, 3.5f), 20, null, 30),
            ("Laptop", new Vector3(0, 2.5f, 2.5f), 20, "Laptop", 30),
            ("Microwave", new Vector3(0, 0.9f, 4.5f), 25, "Microwave", 30),
            ("Toaster", new Vector3(0, 2.5f, 5), 20, "Toaster", 30),
            ("Toothbrush", new Vector3(0, 5, 5), 20, null, 30),
        };
        // Each gadget starts from a fresh scene; the Blender is already the host, so only the
        // others are possessed.
        foreach (var gadget in gadgets) {
            scene = new Scene();
            if (gadget.name != "Blender") {
                Possess(gadget.name);
            }
            GameObject host = scene.Host();
            host.GetComponent<Rigidbody>().mass = 2;
            Animator animator = host.GetComponentInChildren<Animator>();
            // Only these two gadgets keep the action flag set through the idle frames.
            bool holdsFlag = gadget.name == "Handy" || gadget.name == "Toothbrush";
            Said();

            scene.Step("jump");
            Near(gadget.push, host.GetComponent<Rigidbody>().velocity);
            // One frame of drain plus the cost: the Fridge leaves (899 - 30) / 900 = 869/900.
            Assert.Equal((899 - gadget.cost) / 900, Fill, 1e-4f);
            // Only the first "sound Word" at the start of the output is compared; a gadget without
            // a sound must match nothing.
            Assert.Equal(gadget.sound == null ? "" : "sound " + gadget.sound, Regex.Match(Said(), "^sound \\w+").Value);

            // For the Car, with 2: the press on frame 1 pays, frame 2 idles, the press on frame 3
            // is dropped, and the press on frame 4 pays again.
            scene.Step((gadget.gateFrames - 1).ToString());
            Assert.Equal(holdsFlag, animator.GetBool(Global.ANIM_IS_DOING_ACTION));
            float before = Fill;
            Said();
            scene.Step("jump");
            // A dropped press costs only the frame's own drain.
            Assert.Equal(before - 1f / 900, Fill, 1e-4f);
            Assert.DoesNotContain("sound", Said());
            Assert.False(animator.GetBool(Global.ANIM_IS_DOING_ACTION));
            scene.Step("jump");
            // Two frames of drain plus one more cost.
            Assert.Equal(before - (2 + gadget.cost) / 900, Fill, 1e-4f);
        }

        scene = new Scene();
        Possess("Router1");
        float fill = Fill;
        Said();
        scene.Step("jump");
        // A router host neither moves, pays, drains nor sounds on jump.
        Near(Vector3.zero, scene.Host().GetComponent<Rigidbody>().velocity);
        Assert.Equal(fill, Fill);
        Assert.Equal("", Said());
    }

    [Fact]
    public void AnEmptyBatteryKeepsTheHudAndQuitsOnTheNextFrame() {
        scene.Step("899");
        Assert.Equal(1f / 900, Fill, 1e-6f);
        scene.Step("");
        // The last 900th is not drained away, and the game keeps running for this frame.
        Assert.Equal(1f / 900, Fill, 1e-6f);
        Assert.False(Engine.hasQuit);
        scene.Step("");
        Assert.True(Engine.hasQuit);
    }

    [Fact]
    public void InfectingTheRoutersWinsAndRoutersDoNotDrain() {
        scene.Step("");
        // One frame is enough for the counter to show a first infected router.
        Assert.Equal("Router Infected: 1 / 3", scene.routerText.text);
        // A quarter turn right, then 31 jump frames, bring Router3 into reach.
        scene.Step("right 27");
        scene.Step("jump 31");
        scene.Step("fire");
        Assert.Equal("Router3", scene.Host().name);
        Assert.Equal("Router Infected: 2 / 3", scene.routerText.text);

        float fill = Fill;
        Device("Router1").transform.position = scene.Host().transform.position + new Vector3(0, 0, 1);
        scene.Step("30");
        // 30 frames under a router cost nothing, and no scene is loaded yet.
        Assert.Equal(fill, Fill);
        Assert.Equal(-1, Engine.loadedScene);

        scene.Step("fire");
        Assert.Equal("Router Infected: 3 / 3", scene.routerText.text);
        Said();
        scene.Step("");
        // After the win, a step and one more frame have loaded scene 2 exactly once.
        Engine.Frame(Scene.FrameTime);
        Assert.Equal(2, Engine.loadedScene);
        Assert.Single(Regex.Matches(Said(), "load scene 2"));
    }

    [Fact]
    public void TheFastTravelLampRidesItsPathAndCanBeLeftAtItsEnd() {
        GameObject lamp = Device("FastTravelLamp");
        Possess("FastTravelLamp");
        Assert.True(lamp.GetComponent<WaypointMovement>().enabled);
        float fill = Fill;

        scene.Step("left 3");
        // Over three frames the lamp moves along its path and keeps facing +z; the turn input only
        // swings the camera.
        Near(new Vector3(0, 0, 2), lamp.transform.position);
        Near(new Vector3(0, 0, 1), lamp.transform.forward);
        Assert.True(GameObject.Find("Camera").transform.forward.x < -0.1f);

        scene.Step("210");
        // The ride costs nothing and plays the travel sound once.
        Assert.Equal(fill, Fill);
        Assert.Single(Regex.Matches(Said(), "sound FastTravel "));
        Assert.True(lamp.GetComponent<InteractableObject>().possessedObject == null);
        Assert.True(lamp.GetComponent<InteractableObject>().normalObject == null);

        scene.Step("fire");
        // At the path's end Router1 is in reach, so fire leaves the lamp.
        Assert.Equal("Router1", scene.Host().name);
    }

    [Fact]
    public void OutlinesShowWhatIsInRangeAndInReach() {
        Outline shell = Device("Car").GetComponentInChildren<Outline>();
        Assert.True(shell.enabled);
        scene.Step("");
        // The car's outline is on at the start and goes off after the first frame.
        Assert.False(shell.enabled);

        scene.Step("jump 31");
        Assert.True(shell.enabled);
        Assert.Equal(1, shell.color);

        // 54 frames make a half turn, so the jump carries the host away from the car.
        scene.Step("left 54");
        scene.Step("jump 31");
        Assert.False(shell.enabled);
        Assert.Equal(2, shell.color);
    }

    [Fact]
    public void TheEnemyChasesThePlayerItSeesAndCatchesIt() {
        Transform enemy = GameObject.Find("Enemy").transform;
        scene.Step("left 27");
        scene.Step("jump 31");
        scene.Step("jump 31");
        scene.Step("jump");
        Said();
        // Capped at 30 frames so a chase that never starts fails the assertion instead of looping.
        for (int frame = 0; frame < 30 && !scene.lineOfSight.chasing; frame++) {
            scene.Step("");
        }
        Assert.True(scene.lineOfSight.targetOn.activeSelf);

        Vector3 from = enemy.position;
        scene.Step("");
        // 30 frames make one second (see the timer test), so one chase frame covers 4.5 / 30 =
        // 0.15 units.
        Assert.Equal(4.5f / 30, Vector3.Distance(from, enemy.position), 1e-3f);
        Assert.Single(Regex.Matches(Said(), "sound Spotted "));
        // Within 60 frames the enemy reaches the host and the game quits.
        scene.Step("60");
        Assert.True(Engine.hasQuit);
        Assert.True(Vector3.Distance(enemy.position, scene.Host().transform.position) < 1);
    }

    [Fact]
    public void TheEnemySpinsLoopsItsPatrolAndResumesItWhenThePlayerIsLost() {
        Transform enemy = GameObject.Find("Enemy").transform;
        scene.Step("");
        // One frame spins the enemy by 0.7 degrees.
        Assert.Equal(-MathF.Sin(0.7f * MathF.PI / 180), enemy.forward.x, 1e-4f);

        scene.Step("113");
        float turn = enemy.position.z;
        Assert.True(turn > 2.5f);
        scene.Step("15");
        // After the patrol turns back, 15 frames carry the enemy 1 unit back along z.
        Assert.Equal(turn - 1, enemy.position.z, 1e-3f);

        scene.Host().transform.position = new Vector3(-13, 0, 0);
        scene.Step("2");
        Assert.True(scene.lineOfSight.chasing);
        // The car is placed beside the enemy, yet the chase keeps closing on the host: 3 frames of
        // 0.15 units give 0.45.
        Device("Car").transform.position = enemy.position + new Vector3(-2, 0, 0);
        float away = Vector3.Distance(enemy.position, scene.Host().transform.position);
        scene.Step("3");
        Assert.Equal(away - 0.45f, Vector3.Distance(enemy.position, scene.Host().transform.position), 1e-3f);
        // Moving the host back out of sight ends the chase on the next frame.
        scene.Host().transform.position = Vector3.zero;
        scene.Step("");
        Assert.True(scene.lineOfSight.patroling);
        Assert.False(scene.lineOfSight.targetOn.activeSelf);
    }

    [Fact]
    public void SoundsSpreadAroundTheirSettingsAndUnknownNamesOnlyWarn() {
        Sound spotted = AudioManager.instance.sounds.First(sound => sound.name == "Spotted");
        for (int i = 0; i < 50; i++) {
            AudioManager.instance.Play("Spotted");
            // 50 plays each keep volume within 5% of 0.75 and pitch within 5% of 1.
            Assert.InRange(spotted.source.volume, 0.75f * 0.95f, 0.75f * 1.05f);
            Assert.InRange(spotted.source.pitch, 0.95f, 1.05f);
        }
        Assert.StartsWith("sound Spotted ", Said());

        AudioManager.instance.Play("Horn");
        // An unknown name writes exactly one warning line and plays nothing.
        Assert.Equal("warning: Sound: Horn not found!" + Environment.NewLine, Said());
    }

    [Fact]
    public void TheCameraRigFollowsTheHostAndResetsOnlyTheCamera() {
        Transform rig = GameObject.Find("CameraRig").transform, camera = GameObject.Find("Camera").transform;
        scene.Step("jump 10");
        // The rig sits on the host while it moves.
        Near(scene.Host().transform.position, rig.position);

        scene.Step("21");
        scene.Step("left 9");
        // The fire after the turn puts the camera back at local (0, 2, -4) facing world +z.
        scene.Step("fire");
        Near(new Vector3(0, 2, -4), camera.localPosition);
        Near(new Vector3(0, 0, 1), camera.forward);
    }

    [Fact]
    public void TheTimerCountsDownOnlyOnceStarted() {
        scene.Step("30");
        // Frames alone do not start the countdown.
        Assert.Equal(300f, scene.timer.maxGameTimeInSeconds);
        scene.timer.StartTimer();
        scene.Step("30");
        // 30 frames after StartTimer take one second off.
        Assert.Equal(299f, scene.timer.maxGameTimeInSeconds, 1e-3f);
    }
}
