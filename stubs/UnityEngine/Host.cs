// Stand-in for Unity's engine (not Unity's code): the frame loop and messages, and the host's part
// that Unity's player and physics would do: play frames, register and load scenes, deliver contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public static class Host {

        internal static List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly List<(double time, Action action)> timers = new List<(double, Action)>();
        private static string pendingScene;
        private static bool inFrame;
        private static int frame;
        private static double now;
        private static double fixedTime;

        /// <summary>
        /// The objects of the current scene, templates and inactive ones included.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void RegisterScene(string name, Action build) {
            scenes[name] = build;
        }

        /// <summary>
        /// Plays frames of 1/60 s for that many seconds of unscaled time.
        /// </summary>
        public static void Play(float seconds) {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) {
                Frame();
            }
        }

        /// <summary>
        /// A contact as the physics would report it, in a step after both objects' Start: each
        /// is told of the other.
        /// </summary>
        public static void Contact(GameObject a, GameObject b, bool trigger = false) {
            Touch(a, b, trigger);
            Touch(b, a, trigger);
        }

        static void Touch(GameObject self, GameObject other, bool trigger) {
            if (!self.activeInHierarchy) {
                return;
            }
            foreach (var behaviour in self.components.OfType<MonoBehaviour>().ToArray()) {
                Begin(behaviour);
            }
            object info = trigger ? new Collider2D { gameObject = other } : new Collision2D { gameObject = other };
            Send(self, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", new[] { info }, false);
        }

        static void Frame() {
            inFrame = true;
            frame++;
            float delta = Time.timeScale / 60f;
            now += delta;
            var live = objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var behaviour in live) {
                Begin(behaviour);
            }
            fixedTime += delta;
            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6) {
                fixedTime -= Time.fixedDeltaTime;
                Each(live, "FixedUpdate");
            }
            Time.deltaTime = delta;
            Each(live, "Update");
            foreach (var behaviour in live) {
                foreach (var coroutine in behaviour.coroutines.ToArray()) {
                    if (!coroutine.done && behaviour.gameObject.activeInHierarchy && frame >= coroutine.resumeFrame && now >= coroutine.resumeTime - 1e-6) {
                        Step(behaviour, coroutine);
                    }
                }
            }
            Each(live, "LateUpdate");
            foreach (var timer in timers.Where(t => now >= t.time - 1e-6).ToArray()) {
                timers.Remove(timer);
                timer.action();
            }
            inFrame = false;
            if (pendingScene != null) {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        static void Begin(MonoBehaviour behaviour) {
            if (!behaviour.started && behaviour.gameObject.activeInHierarchy) {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        static void Each(MonoBehaviour[] live, string message) {
            foreach (var behaviour in live) {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy) {
                    Call(behaviour, message);
                }
            }
        }

        internal static void Step(MonoBehaviour owner, Coroutine coroutine) {
            if (!coroutine.routine.MoveNext()) {
                coroutine.done = true;
            } else {
                coroutine.resumeFrame = frame + 1;
                var wait = coroutine.routine.Current as WaitForSeconds;
                coroutine.resumeTime = now + (wait != null ? wait.seconds : 0);
            }
            if (coroutine.done) {
                owner.coroutines.Remove(coroutine);
            }
        }

        /// <summary>
        /// Runs the action at the end of the first frame after that many seconds of scaled time,
        /// unless the scene is left first: a delayed despawn, or an animation event.
        /// </summary>
        public static void After(float seconds, Action action) {
            timers.Add((now + seconds, action));
        }

        /// <summary>
        /// At the end of a running frame, else at once: the current scene's objects are destroyed
        /// and the scene registered under that name is built.
        /// </summary>
        internal static void LoadScene(string name) {
            if (inFrame) {
                pendingScene = name;
                return;
            }
            if (!scenes.TryGetValue(name, out var build)) {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (var go in objects) {
                go.destroyed = true;
                foreach (var behaviour in go.components.OfType<MonoBehaviour>()) {
                    behaviour.StopAllCoroutines();
                }
            }
            objects = new List<GameObject>();
            timers.Clear();
            build();
        }

        internal static MethodInfo Method(Type type, string name, int parameters) {
            if (!methods.TryGetValue((type, name, parameters), out var method)) {
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                methods[(type, name, parameters)] = method;
            }
            return method;
        }

        internal static void Call(MonoBehaviour behaviour, string message) {
            Method(behaviour.GetType(), message, 0)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>
        /// Calls the method of that name, public or private, on every behaviour of the object.
        /// </summary>
        internal static void Send(GameObject target, string name, object[] args, bool requireReceiver = true) {
            bool received = false;
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray()) {
                var method = Method(behaviour.GetType(), name, args.Length);
                if (method != null) {
                    received = true;
                    method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
            }
            if (!received && requireReceiver) {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }
    }
}
