// Stand-in for Unity's engine (not Unity's code): objects, components, activation, hierarchy,
// prefabs and coroutines, as far as the game's scripts use them. Host.cs runs the frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

    public class Object {

        public string name;

        /// <summary>
        /// Copies a template: a new active object of the current scene with its own copy of each
        /// component (fields as they stand), placed before its Awake and OnEnable run.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var copy = new GameObject(original.name + "(Clone)");
            copy._active = false;
            copy.tag = original.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components) {
                if (!(component is Transform)) {
                    copy.components.Add(component.CopyTo(copy));
                }
            }
            copy.SetActive(true);
            return copy;
        }
    }

    public class GameObject : Object {

        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool _active = true;
        internal bool destroyed;

        public Transform transform { get; }

        /// <summary>
        /// A new object joins the current scene, active. Made inactive before its components are
        /// added, it is a template: it never runs, only its copies do.
        /// </summary>
        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => _active;

        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour) {
                behaviour.Enable();
            }
            return component;
        }

        public T GetComponent<T>() where T : class {
            foreach (var component in components) {
                if (component is T found) {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Activation sends Awake (the first time) and OnEnable to every behaviour that becomes
        /// active, children included; deactivation stops their coroutines for good.
        /// </summary>
        public void SetActive(bool value) {
            if (_active == value) {
                return;
            }
            bool was = activeInHierarchy;
            _active = value;
            if (activeInHierarchy != was) {
                Activated(value);
            }
        }

        void Activated(bool active) {
            foreach (var component in components.ToArray()) {
                if (component is MonoBehaviour behaviour) {
                    if (!active) {
                        behaviour.StopAllCoroutines();
                    } else if (activeInHierarchy) {
                        behaviour.Enable();
                    }
                }
            }
            foreach (var child in transform.children.ToArray()) {
                if (child.gameObject._active) {
                    child.gameObject.Activated(active);
                }
            }
        }

        public void SendMessage(string methodName) {
            Host.Send(this, methodName, new object[0]);
        }

        public void SendMessage(string methodName, object value) {
            Host.Send(this, methodName, new[] { value });
        }

        /// <summary>
        /// The first active object of the current scene with that name, else null.
        /// </summary>
        public static GameObject Find(string name) {
            foreach (var go in Host.objects) {
                if (go.name == name && go.activeInHierarchy) {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object {

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CopyTo(GameObject owner) {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public enum Space { World, Self }

    /// <summary>
    /// World position and rotation; a child keeps its offset when its parent moves. Rotation is
    /// not handed on to children, and Translate does not rotate its argument: the scripts turn
    /// no object that they translate or parent to.
    /// </summary>
    public class Transform : Component {

        private Vector3 _position;
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Quaternion rotation = Quaternion.identity;

        public Vector3 position {
            get => _position;
            set {
                var offset = value - _position;
                _position = value;
                foreach (var child in children) {
                    child.position += offset;
                }
            }
        }

        public Transform parent {
            get => _parent;
            set {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) {
            position += translation;
        }
    }

    public class MonoBehaviour : Component {

        internal bool awoken;
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal void Enable() {
            if (!awoken) {
                awoken = true;
                Host.Call(this, "Awake");
            }
            if (gameObject.activeInHierarchy) {
                Host.Call(this, "OnEnable");
            }
        }

        internal override Component CopyTo(GameObject owner) {
            var copy = (MonoBehaviour)base.CopyTo(owner);
            copy.awoken = false;
            copy.started = false;
            copy.coroutines = new List<Coroutine>();
            return copy;
        }

        /// <summary>
        /// Runs the first step at once; the rest as the yields say, while the object is active.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) {
            if (!gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because " + gameObject.name + " is inactive");
                return null;
            }
            var coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            Host.Step(this, coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName) {
            return StartCoroutine((IEnumerator)Host.Method(GetType(), methodName, 0).Invoke(this, null));
        }

        public void StopCoroutine(Coroutine coroutine) {
            coroutine.done = true;
            coroutines.Remove(coroutine);
        }

        public void StopAllCoroutines() {
            foreach (var coroutine in coroutines) {
                coroutine.done = true;
            }
            coroutines = new List<Coroutine>();
        }
    }

    public sealed class Coroutine {
        internal IEnumerator routine;
        internal bool done;
        internal int resumeFrame;
        internal double resumeTime;
    }

    /// <summary>
    /// Waits that many seconds of scaled time.
    /// </summary>
    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }
}
