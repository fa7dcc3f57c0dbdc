// Stand-in for the Unity engine: the host's side of it. One static world of objects, one frame at a
// time (Start, physics and triggers, Update, coroutines, LateUpdate, then the frame's destroys).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static double time;

        public static int frameCount { get; private set; }
        public static bool hasQuit { get; internal set; }
        public static int loadedScene { get; internal set; } = -1;

        public static bool ended {
            get { return hasQuit || loadedScene >= 0; }
        }

        internal class Routine {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
            public int startFrame;
        }

        /// <summary>
        /// Starts again from an empty world; the old world's scripts get OnDisable first.
        /// </summary>
        public static void Reset() {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList()) {
                Remove(root);
            }
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            Input.axes.Clear();
            Input.buttonsDown.Clear();
            time = 0;
            frameCount = 0;
            hasQuit = false;
            loadedScene = -1;
        }

        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frameCount++;
            foreach (MonoBehaviour script in Live<MonoBehaviour>()) {
                if (!script.started && script.IsLive()) {
                    script.started = true;
                    script.Send("Start");
                }
            }
            Simulate(deltaTime);
            Call("Update");
            foreach (Routine routine in routines.ToList()) {
                if (routine.startFrame < frameCount && time >= routine.resumeAt) {
                    Resume(routine);
                }
            }
            Call("LateUpdate");
            foreach (Object obj in doomed.ToList()) {
                Remove(obj);
            }
            doomed.Clear();
        }

        private static List<T> Active<T>() where T : Component {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        private static List<T> Live<T>() where T : Behaviour {
            return Active<T>().Where(b => b.enabled).ToList();
        }

        private static void Call(string message) {
            foreach (MonoBehaviour script in Live<MonoBehaviour>()) {
                if (script.IsLive()) {
                    script.Send(message);
                }
            }
        }

        internal static void Resume(Routine routine) {
            routines.Remove(routine);
            if (routine.owner != null && routine.steps.MoveNext()) {
                WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
                routine.resumeAt = time + (wait == null ? 0 : wait.seconds);
                routine.startFrame = frameCount;
                routines.Add(routine);
            }
        }

        private static void Remove(Object obj) {
            if (obj.destroyed) {
                return;
            }
            if (obj is GameObject gameObject) {
                if (gameObject.activeInHierarchy) {
                    gameObject.Activate(false);
                }
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                gameObject.MarkDestroyed();
            }
            else if (obj is Component component) {
                if (component is Behaviour behaviour && behaviour.IsLive()) {
                    behaviour.Send("OnDisable");
                }
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
        }

        /// <summary>
        /// Bodies move by their velocity under gravity and stop at ground level (y = 0). Then each pair
        /// of colliders, one of them a trigger and not both on one body, that overlap as spheres gets
        /// OnTriggerEnter or OnTriggerStay, and a pair that stopped overlapping gets OnTriggerExit.
        /// </summary>
        private static void Simulate(float deltaTime) {
            foreach (Rigidbody body in Active<Rigidbody>()) {
                body.velocity = body.velocity + new Vector3(0, -9.81f * deltaTime, 0);
                Vector3 next = body.transform.position + body.velocity * deltaTime;
                if (next.y <= 0) {
                    next.y = 0;
                    body.velocity = Vector3.zero;
                }
                body.transform.position = next;
            }

            List<Collider> colliders = Live<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody body = a.GetComponentInParent<Rigidbody>();
                    if ((a.isTrigger || b.isTrigger) && (body == null || body != b.GetComponentInParent<Rigidbody>())
                        && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius) {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now) {
                Touch(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach ((Collider a, Collider b) in touching) {
                if (!now.Contains((a, b)) && colliders.Contains(a) && colliders.Contains(b)) {
                    Touch(a, b, "OnTriggerExit");
                }
            }
            touching = now;
        }

        private static void Touch(Collider a, Collider b, string message) {
            Tell(a, b, message);
            Tell(b, a, message);
        }

        private static void Tell(Collider self, Collider other, string message) {
            foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList()) {
                script.Send(message, other);
            }
        }
    }
}
