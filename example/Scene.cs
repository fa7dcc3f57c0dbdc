// The host's scene: lays out in code what the game's scene holds, from src/'s own classes, and runs
// typed input through the frames. The devices stand on one line along z, each a hop of the one
// before it away; the enemy patrols off to the left of the start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using cakeslice;
using UnityEngine;
using UnityEngine.UI;

public class Scene {
    public const float FrameTime = 1 / 30f;

    public readonly List<GameObject> devices = new List<GameObject>();
    public readonly GameTimer timer;
    public readonly Image batteryFill;
    public readonly Text routerText;
    public readonly LineOfSight lineOfSight;

    public Scene() {
        Engine.Reset();
        GameObject manager = new GameObject("GameManager");
        manager.AddComponent<GameManager>();
        timer = manager.AddComponent<GameTimer>();
        timer.maxGameTimeInSeconds = 300;

        // Sounds are set before the manager wakes, as the scene's saved values are.
        GameObject audio = new GameObject("AudioManager");
        audio.SetActive(false);
        string[] names = { "Mixer", "Rccar", "Cleaner", "Fridge", "Phone", "Laptop", "Microwave", "Toaster", "Spotted", "FastTravel", "SwitchPlayer" };
        audio.AddComponent<AudioManager>().sounds = names.Select(name => new Sound { name = name, clip = new AudioClip(name) }).ToArray();
        audio.SetActive(true);

        GameObject batteryHud = new GameObject("BatteryHUD");
        batteryFill = batteryHud.AddComponent<Image>();
        typeof(BatteryHUD).GetField("batteryContent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(batteryHud.AddComponent<BatteryHUD>(), batteryFill);
        GameObject routerHud = new GameObject("RouterHUD");
        routerText = routerHud.AddComponent<Text>();
        routerHud.AddComponent<RouterHUD>();

        GameObject player = new GameObject("Player");
        GameObject cameraRig = Child(player, "CameraRig", Vector3.zero);
        cameraRig.AddComponent<CameraFollow>();
        Child(cameraRig, "Camera", new Vector3(0, 2, -4)).AddComponent<Camera>();
        GameObject reach = Child(cameraRig, "SwitchObject", Vector3.zero);
        Trigger(reach, 1);
        reach.AddComponent<SwitchObject>();

        GameObject start = Device<BlenderPlayer>("Blender", 0, 0);
        Device<CarPlayer>("Car", 0, 6);
        Device<FridgePlayer>("Fridge", 0, 8.6f);
        Device<HandyPlayer>("Handy", 0, 11.5f);
        Device<ToasterPlayer>("Toaster", 0, 14.5f);
        Device<MicrowavePlayer>("Microwave", 0, 18);
        Device<CleanerPlayer>("Cleaner", 0, 20.8f);
        Device<LaptopPlayer>("Laptop", 0, 26.8f);
        Device<ToothbrushPlayer>("Toothbrush", 0, 32.8f);
        Device<LampPlayer>("Lamp", 0, 38.8f);
        WaypointMovement path = Device<LampFastTravel>("FastTravelLamp", 0, 49.8f).AddComponent<WaypointMovement>();
        path.enabled = false;
        path.points = new[] { Point(0, 55), Point(5, 60), Point(5, 70) };
        path.refObject = new GameObject("FastTravelPath").AddComponent<MeshRenderer>();
        path.refObject.enabled = false;
        Device<PlayerRouter>("Router1", 5, 70.3f);
        Device<PlayerRouter>("Router2", 5, 71.7f);
        Device<PlayerRouter>("Router3", 6, 0);
        GameObject infected = Device<PlayerRouter>("InfectedRouter", 6, -8);
        infected.tag = Global.TAG_INACCESSABLE;
        infected.AddComponent<RouterInfected>();

        GameObject enemy = new GameObject("Enemy");
        enemy.transform.position = new Vector3(-15, 0, 0);
        WaypointPath patrol = enemy.AddComponent<WaypointPath>();
        patrol.points = new[] { Point(-15, -3), Point(-15, 3) };
        patrol.movementSpeed = 2;
        enemy.AddComponent<RotationEnemy>();
        GameObject sight = Child(enemy, "LineOfSight", Vector3.zero);
        Trigger(sight, 4);
        lineOfSight = sight.AddComponent<LineOfSight>();
        lineOfSight.targetOn = Child(enemy, "TargetOn", new Vector3(0, 2, 0));
        lineOfSight.targetOn.SetActive(false);

        start.transform.parent = player.transform;
        start.tag = Global.TAG_PLAYER;
        start.AddComponent<PlayerMovement>();
    }

    private static GameObject Child(GameObject parent, string name, Vector3 localPosition) {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    private static Transform Point(float x, float z) {
        GameObject point = new GameObject("Waypoint");
        point.transform.position = new Vector3(x, 0, z);
        return point.transform;
    }

    private static void Trigger(GameObject owner, float radius) {
        Collider trigger = owner.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.radius = radius;
    }

    private GameObject Device<T>(string name, float x, float z) where T : InteractableObject, new() {
        GameObject device = new GameObject(name) { tag = Global.TAG_ACCESSABLE };
        device.transform.position = new Vector3(x, 0, z);
        device.AddComponent<Rigidbody>();
        device.AddComponent<Battery>().maxBatteryCharge = 900;
        device.AddComponent<Collider>();
        T gadget = device.AddComponent<T>();
        gadget.possessedObject = Child(device, "Possessed", Vector3.zero);
        gadget.possessedObject.AddComponent<Animator>();
        gadget.possessedObject.SetActive(false);
        gadget.normalObject = Child(device, "Normal", Vector3.zero);
        GameObject range = Child(device, "BluetoothRange", Vector3.zero);
        Trigger(range, 2);
        range.AddComponent<BluetoothRange>();
        Child(range, "RangeEffect", Vector3.zero).SetActive(false);
        Child(Child(device, "SwitchEffect", Vector3.zero), "Sparks", Vector3.zero).SetActive(false);
        Child(device, "InitCameraValues", new Vector3(0, 2, -4)).AddComponent<InitCameraValues>();
        GameObject shell = Child(device, "Shell", Vector3.zero);
        shell.AddComponent<Outline>();
        shell.AddComponent<DisableOutline>();
        Child(device, "Trim", Vector3.zero).AddComponent<Outline>().enabled = false;
        devices.Add(device);
        return device;
    }

    /// <summary>
    /// One input line: any of left, right, jump and fire, and a count of frames (1 when left out).
    /// The axis is held for all the frames, the buttons are down on the first.
    /// </summary>
    public void Step(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = words.Length > 0 && int.TryParse(words[words.Length - 1], out int count) ? count : 1;
        Input.axes[Global.INPUT_HORIZONTAL] = words.Contains("left") ? -1 : words.Contains("right") ? 1 : 0;
        if (words.Contains("jump")) {
            Input.buttonsDown.Add(Global.INPUT_JUMP);
        }
        if (words.Contains("fire")) {
            Input.buttonsDown.Add(Global.INPUT_FIRE);
        }
        for (int i = 0; i < frames && !Engine.ended; i++) {
            Engine.Frame(FrameTime);
            Input.buttonsDown.Clear();
        }
    }

    public GameObject Host() {
        return devices.Find(device => device.GetComponent<PlayerMovement>() != null);
    }

    public string Status() {
        GameObject host = Host();
        IEnumerable<string> outlines = devices.Select(device => device.GetComponentsInChildren<Outline>().FirstOrDefault(outline => outline.enabled))
            .Where(outline => outline != null).Select(outline => outline.transform.parent.name + " " + outline.color);
        return "frame " + Engine.frameCount + " | " + host.name + " at " + host.transform.position + " | battery " + batteryFill.fillAmount.ToString("F2")
            + " | " + routerText.text + " | timer " + timer.maxGameTimeInSeconds.ToString("F1") + " | outlines: " + string.Join(", ", outlines);
    }
}
