// Stand-in for Unity's engine (UnityEngine): Object (fake null), GameObject, Component, Behaviour and
// MonoBehaviour (coroutines, Invoke). Lifecycle, messages and cloning live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        [NonSerialized] internal readonly int id = ++nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objName;

        public virtual string name { get => objName ?? ""; set => objName = value; }

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        public static Object Instantiate(Object original) => Engine.Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
        /// <summary>First component of this type on an active scene object (disabled components included).</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Engine.ActiveSceneObjects())
                foreach (var c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && destroyed;
        public override int GetHashCode() => id;
        public override string ToString() => IsNull(this) ? "null" : $"{name} ({GetType().FullName})";
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeFlag = true, isPrefab;
        [NonSerialized] bool activating;
        [NonSerialized] string tagName = "Untagged";
        [NonSerialized] readonly Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            Engine.Attach(this, tr);
            Engine.Register(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here; Unity logs an error for a tag that is not defined
        /// in the project.
        /// </summary>
        public string tag { get => tagName; set => tagName = value ?? "Untagged"; }
        /// <summary>
        /// Any integer is kept here; Unity accepts only layers 0 to 31 and logs an error otherwise.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => !destroyed && activeFlag && (tr.parentT is null || tr.parentT.gameObject.activeInHierarchy);
        /// <summary>In the scene: its root was not made by Engine.Prefab and it is not destroyed.</summary>
        internal bool InScene => !destroyed && !tr.root.gameObject.isPrefab && Engine.Owns(this);

        public void SetActive(bool value)
        {
            if (activeFlag == value || destroyed) return;
            // As in Unity, an object cannot be switched again from its own OnEnable/OnDisable.
            if (activating) { Debug.LogError("GameObject is already being activated or deactivated."); return; }
            activeFlag = value;
            activating = true;
            try { Engine.RefreshTree(this); } finally { activating = false; }
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        /// <summary>By class name (the type's Name or a base type's Name).</summary>
        public Component GetComponent(string type)
        {
            foreach (var c in components)
                if (!c.destroyed)
                    for (var t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return c;
            return null;
        }
        public T GetComponentInParent<T>()
        {
            for (var t = tr; t != null; t = t.parentT)
                if (t.gameObject.activeInHierarchy) { var c = t.gameObject.GetComponent(typeof(T)); if (c != null) return (T)(object)c; }
            return default;
        }
        /// <summary>This object's and its descendants' components of the type; inactive objects are skipped.</summary>
        public Component[] GetComponentsInChildren(Type type)
        {
            var list = new List<Component>();
            Collect(this, type, list);
            return list.ToArray();
        }
        static void Collect(GameObject go, Type type, List<Component> list)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            foreach (var child in go.tr.children) Collect(child.gameObject, type, list);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => Engine.AddComponent(this, type);
        public Component AddComponent(string className) => Engine.AddComponent(this, Engine.FindType(className));

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null, false);
        public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value, true);

        /// <summary>An active scene object by name, or by a path "parent/child" ("/root/child" from a root).</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            foreach (var go in Engine.ActiveSceneObjects())
            {
                var t = go.tr; int i = parts.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == parts[i] && parts[i] != "") { t = t.parentT; i--; }
                if (i < 0 || (i == 0 && parts[0] == "" && t == null)) return go;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
        /// a UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (var go in Engine.ActiveSceneObjects()) if (go.tag == tag) list.Add(go);
            return list.ToArray();
        }

        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Camera camera => GetComponent<Camera>();
        public AudioSource audio => GetComponent<AudioSource>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        /// <summary>Unity 4's Component.active: the GameObject's active state.</summary>
        public bool active { get => go.activeSelf; set => go.SetActive(value); }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public Component[] GetComponentsInChildren(Type type) => go.GetComponentsInChildren(type);
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);

        public Renderer renderer => go.renderer;
        public Collider collider => go.collider;
        public Rigidbody rigidbody => go.rigidbody;
        public Camera camera => go.camera;
        public AudioSource audio => go.audio;
        public ParticleSystem particleSystem => go.particleSystem;

        /// <summary>Called when the component's object becomes active in the scene or stops being so (play-on-awake).</summary>
        internal virtual void EngineActive(bool active) { }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set { if (enabledFlag == value) return; enabledFlag = value; if (this is MonoBehaviour mb) Engine.Refresh(mb); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started, enabledState;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            { Debug.LogError($"Coroutine '{methodName}' couldn't be started!"); return null; }
            if (!Engine.CanStart(this)) return null;
            return Engine.StartCoroutine(this, (IEnumerator)Engine.Invoke(this, m, null), methodName);
        }
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => ReferenceEquals(c.routine, routine));
        /// <summary>Stops only coroutines started by name (Unity's rule).</summary>
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.method == methodName);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    /// <summary>A running coroutine; yield it to wait until it finishes.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal bool done;
        internal int kind, yieldFrame; // kind: 0 next frame, 1 seconds, 2 end of frame, 3 nested
        internal float resumeAt;
        internal Coroutine waitingOn, waiter;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
