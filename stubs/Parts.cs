// Stand-in for the Unity engine: the parts, input, time, sound, UI and scene members that src/ and the
// example call. What leaves the game (a sound, a warning, a scene load, quitting) is a line on
// standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    public enum ForceMode {
        Impulse,
        VelocityChange
    }

    public class Rigidbody : Component {
        public float mass = 1;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) {
            velocity = velocity + (mode == ForceMode.Impulse ? force / mass : force);
        }
    }

    /// <summary>
    /// A sphere of the radius around its object.
    /// </summary>
    public class Collider : Behaviour {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Animator : Behaviour {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) {
            bools[name] = value;
        }

        public bool GetBool(string name) {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class Camera : Behaviour {
    }

    public class MeshRenderer : Behaviour {
    }

    public class AudioClip : Object {
        public AudioClip(string name) {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float pitch = 1;

        public void Play() {
            Console.WriteLine("sound " + clip.name + " volume " + volume.ToString("F2") + " pitch " + pitch.ToString("F2"));
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Answers what the host set for the frame.
    /// </summary>
    public static class Input {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();

        public static float GetAxis(string axisName) {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetButtonDown(string buttonName) {
            return buttonsDown.Contains(buttonName);
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug {
        public static void LogWarning(object message) {
            Console.WriteLine("warning: " + message);
        }
    }

    public static class Application {
        public static void Quit() {
            Console.WriteLine("quit");
            Engine.hasQuit = true;
        }
    }

    public class SerializeField : Attribute {
    }

    public class HideInInspector : Attribute {
    }

    public class RangeAttribute : Attribute {
        public RangeAttribute(float min, float max) {
        }
    }
}

namespace UnityEngine.Events {
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.Audio {
    public class AudioMixerGroup : Object {
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        public static void LoadScene(int sceneBuildIndex) {
            Console.WriteLine("load scene " + sceneBuildIndex);
            Engine.loadedScene = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.UI {
    public class Image : MonoBehaviour {
        public float fillAmount = 1;
    }

    public class Text : MonoBehaviour {
        public string text;
    }
}
