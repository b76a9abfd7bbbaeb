// Stand-in for Unity's engine (UnityEngine): the host API (scenes, frame loop, prefabs), the lifecycle
// (Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy), messages by reflection, coroutines,
// Invoke timers, delayed Destroy, trigger and mouse messages, and Instantiate's serializer-like copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Every printed line (Debug.Log, print, OpenURL, Vibrate).</summary>
        public static Action<string> Output = Console.WriteLine;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<GameObject> objects = new List<GameObject>();
        static HashSet<GameObject> owned = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<InvokeEntry> invokes = new List<InvokeEntry>();
        static List<(Object obj, float time)> pendingDestroys = new List<(Object, float)>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static GameObject mouseDownObject;
        static bool building, startsPending;
        static string pendingLoad;
        internal static bool quit;

        class InvokeEntry { public MonoBehaviour mb; public string name; public float time, rate; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static string SceneName { get; private set; }
        public static bool QuitRequested => quit;
        public static int FrameCount { get; private set; }
        internal static void RequestLoad(string name) => pendingLoad = name;

        /// <summary>A new GameObject outside the scene; its children are prefab parts too.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

        public static IEnumerable<GameObject> SceneObjects => objects.Where(g => g.InScene).ToList();
        internal static IEnumerable<GameObject> ActiveSceneObjects() => objects.Where(g => g.InScene && g.activeInHierarchy).ToList();

        internal static void Register(GameObject go) { objects.Add(go); owned.Add(go); }
        internal static bool Owns(GameObject go) => owned.Contains(go);
        internal static void Attach(GameObject go, Component c) { c.go = go; go.components.Add(c); }

        /// <summary>Unloads the current scene, builds the named one, then runs Awake/OnEnable in creation order.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("No scene named " + name);
            pendingLoad = null;
            for (int pass = 0; pass < 3; pass++)
                foreach (var go in objects.Where(g => g.InScene && g.transform.parentT is null).ToList()) DestroyNow(go);
            // The builder makes its prefabs anew; earlier ones stay usable but are no longer iterated.
            objects.RemoveAll(g => g.destroyed || g.transform.root.gameObject.isPrefab);
            coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear(); overlaps.Clear(); mouseDownObject = null;
            SceneName = name;
            building = true;
            try { build(); } finally { building = false; }
            foreach (var go in objects.ToList()) if (go.InScene) RefreshObject(go);
        }

        /// <summary>A new world for a test: no objects, prefabs, timers, input or prefs cache.</summary>
        public static void Reset()
        {
            // The old scene is unloaded first, so its scripts get OnDisable/OnDestroy as in Unity.
            foreach (var go in objects.Where(g => g.InScene && g.transform.parentT is null).ToList()) DestroyNow(go);
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects = new List<GameObject>(); owned.Clear();
            coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear(); overlaps.Clear(); mouseDownObject = null;
            pendingLoad = null; quit = false; SceneName = null; FrameCount = 0; building = false;
            Time.Reset(); Input.Reset(); Screen.width = 1280; Screen.height = 720; Screen.sleepTimeout = 0;
            SystemInfo.Reset(); PlayerPrefs.ClearCache(); RenderSettings.skybox = null; AudioListener.pause = false;
            Application.targetFrameRate = -1; QualitySettings.vSyncCount = 1; QualitySettings.antiAliasing = 0;
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
        /// <summary>
        /// Seconds turns a duration into a whole number of fixed 1/60 s frames, so 0.5 s runs 30
        /// frames and 0.01 s runs none; Unity's frames have varying length instead.
        /// </summary>
        public static void Seconds(float s) => Frames((int)Math.Round(s * 60f));

        /// <summary>One 1/60 s frame: Start, Update, coroutines, LateUpdate, triggers, end-of-frame
        /// coroutines, Invoke timers, delayed Destroy; then a pending LoadLevel.</summary>
        public static void Frame()
        {
            FrameCount++;
            Time.Advance();
            Input.BeginFrame();
            RunStarts();
            MouseMessages();
            // No FixedUpdate message is sent anywhere in this frame loop, unlike Unity, which
            // calls FixedUpdate on its fixed-timestep physics step.
            foreach (var mb in LiveBehaviours()) if (mb.enabledState && mb.started && !mb.destroyed) Call(mb, "Update");
            RunCoroutines(false);
            foreach (var mb in LiveBehaviours()) if (mb.enabledState && mb.started && !mb.destroyed) Call(mb, "LateUpdate");
            RunStarts(); // a script made this frame has its Start before its first trigger message
            // Trigger messages come here, after LateUpdate; Unity sends them during its physics
            // step, which comes before Update in the same frame.
            Triggers();
            RunCoroutines(true);
            RunInvokes();
            foreach (var d in pendingDestroys.Where(d => d.time <= Time.time).ToList()) { pendingDestroys.Remove(d); DestroyNow(d.obj); }
            objects.RemoveAll(g => g.destroyed);
            if (pendingLoad != null) LoadScene(pendingLoad);
        }

        public static void SendApplicationPause(bool paused)
        {
            foreach (var mb in LiveBehaviours()) if (mb.awoken && !mb.destroyed) CallMessage(mb, "OnApplicationPause", paused, true);
        }
        public static void Send(GameObject go, string message, object arg = null) => SendMessage(go, message, arg, arg != null);

        // ---------------------------------------------------------------- lifecycle
        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects)
                if (go.InScene && go.activeInHierarchy)
                    foreach (var c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10 && startsPending; pass++)
            {
                startsPending = false;
                var todo = LiveBehaviours().Where(mb => mb.enabledState && !mb.started).ToList();
                if (todo.Count == 0) return;
                foreach (var mb in todo)
                    if (mb.enabledState && !mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
            }
        }

        /// <summary>Brings a script's Awake/OnEnable/OnDisable state in line with its object and flag.</summary>
        internal static void Refresh(MonoBehaviour mb)
        {
            if (building || mb.destroyed || mb.go is null) return;
            bool live = mb.go.InScene && mb.go.activeInHierarchy;
            if (live && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.destroyed) return;
                live = mb.go.InScene && mb.go.activeInHierarchy;
            }
            bool want = live && mb.enabled;
            if (want != mb.enabledState)
            {
                mb.enabledState = want;
                if (want && !mb.started) startsPending = true;
                Call(mb, want ? "OnEnable" : "OnDisable");
            }
            if (!live) StopCoroutines(mb, c => true);
        }

        static void RefreshObject(GameObject go)
        {
            if (building) return;
            bool live = go.InScene && go.activeInHierarchy;
            foreach (var c in go.components.ToList())
            {
                if (c is MonoBehaviour mb) Refresh(mb);
                else if (live != c.awoken && !c.destroyed) { c.awoken = live; c.EngineActive(live); }
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            if (building || go.destroyed) return;
            RefreshObject(go);
            foreach (var child in go.transform.children.ToList()) RefreshTree(child.gameObject);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type == typeof(Transform) || type.IsAbstract)
            { Debug.LogError("AddComponent: cannot add " + type); return null; }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { rc.m_Type0, rc.m_Type1 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
            // Every call adds a new component; Unity refuses a second copy of a component allowed
            // only once per object, or of a class marked DisallowMultipleComponent, and logs an
            // error instead.
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            if (building) return c;
            if (c is MonoBehaviour mb) Refresh(mb);
            else if (go.InScene && go.activeInHierarchy) { c.awoken = true; c.EngineActive(true); }
            return c;
        }

        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        /// <summary>A Component class by its Name across the loaded assemblies (UnityEngine first).</summary>
        internal static Type FindType(string name)
        {
            if (typeCache.TryGetValue(name, out var t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a == typeof(Engine).Assembly ? 0 : 1))
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                t = types.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                if (t != null) break;
            }
            return typeCache[name] = t;
        }

        // ---------------------------------------------------------------- destroy
        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            pendingDestroys.Add((obj, Time.time + Math.Max(0f, t)));
        }

        static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                var tree = new List<GameObject>();
                void Walk(GameObject g) { tree.Add(g); foreach (var c in g.transform.children) Walk(c.gameObject); }
                Walk(go);
                foreach (var g in tree)
                    foreach (var c in g.components.ToList())
                        if (c is MonoBehaviour mb && mb.enabledState && !mb.destroyed) { mb.enabledState = false; Call(mb, "OnDisable"); }
                foreach (var g in tree)
                    foreach (var c in g.components.ToList())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                foreach (var g in tree) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                foreach (var g in tree) owned.Remove(g);
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { Debug.LogError("Can't destroy Transform component."); return; }
                if (comp is MonoBehaviour mb)
                {
                    if (mb.enabledState) { mb.enabledState = false; Call(mb, "OnDisable"); }
                    if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                }
                comp.destroyed = true;
                comp.go?.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        // ---------------------------------------------------------------- messages
        static readonly Dictionary<(Type, string), (MethodInfo m0, MethodInfo m1)> methods = new Dictionary<(Type, string), (MethodInfo, MethodInfo)>();

        /// <summary>The most derived method of that name with 0 or 1 parameters, any access, declared on the
        /// script class or its bases (up to MonoBehaviour).</summary>
        internal static MethodInfo FindMethod(Type type, string name, int arity)
        {
            if (!methods.TryGetValue((type, name), out var found))
            {
                for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition) continue;
                        int n = m.GetParameters().Length;
                        if (n == 0 && found.m0 == null) found.m0 = m;
                        if (n == 1 && found.m1 == null) found.m1 = m;
                    }
                methods[(type, name)] = found;
            }
            return arity == 0 ? found.m0 : found.m1;
        }

        /// <summary>Runs a method; exceptions are logged and the frame goes on, as in Unity.</summary>
        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Output?.Invoke((e.InnerException ?? e).ToString()); return null; }
        }

        /// <summary>An engine message without argument: only a parameterless method.</summary>
        static void Call(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name, 0);
            if (m != null && Invoke(mb, m, null) is IEnumerator e && !mb.destroyed) StartCoroutine(mb, e, null);
        }

        /// <summary>Calls the message with its argument if it takes one, else without; an IEnumerator result
        /// is started as a coroutine. False if the script has no such method.</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            var m1 = FindMethod(mb.GetType(), name, 1);
            var m0 = FindMethod(mb.GetType(), name, 0);
            MethodInfo m = null; object[] args = null;
            if (m1 != null && (hasArg || m0 == null))
            {
                var pt = m1.GetParameters()[0].ParameterType;
                object a = arg;
                if (a is string s && pt != typeof(string) && typeof(IConvertible).IsAssignableFrom(pt))
                    try { a = pt.IsEnum ? Enum.Parse(pt, s, true) : Convert.ChangeType(s, pt, System.Globalization.CultureInfo.InvariantCulture); } catch (Exception) { }
                if (a == null ? !pt.IsValueType : pt.IsInstanceOfType(a)) { m = m1; args = new[] { a }; }
                else if (a == null) { m = m1; args = new[] { Activator.CreateInstance(pt) }; }
            }
            if (m == null) { m = m0; }
            if (m == null) return false;
            var result = Invoke(mb, m, args);
            if (result is IEnumerator e && !mb.destroyed) StartCoroutine(mb, e, null);
            return true;
        }

        internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
        {
            if (go is null || go.destroyed || !go.activeInHierarchy) return;
            bool any = false;
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed) any |= CallMessage(mb, name, arg, hasArg);
            if (!any) Debug.LogError($"SendMessage {name} has no receiver!");
        }

        static void SendToScripts(GameObject go, string name, object arg)
        {
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed && !go.destroyed) CallMessage(mb, name, arg, arg != null);
        }

        // ---------------------------------------------------------------- coroutines
        internal static bool CanStart(MonoBehaviour mb)
        {
            if (mb.go != null && mb.go.InScene && mb.go.activeInHierarchy) return true;
            Debug.LogError($"Coroutine couldn't be started because the the game object '{mb.name}' is inactive!");
            return false;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (routine == null || !CanStart(mb)) return null;
            var co = new Coroutine { owner = mb, routine = routine, method = method };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            if (co.done) return;
            if (co.owner.destroyed || !co.owner.go.InScene || !co.owner.go.activeInHierarchy) { Finish(co); return; }
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Output?.Invoke(e.ToString()); more = false; }
            if (co.done) return;
            if (!more) { Finish(co); return; }
            object y = co.routine.Current;
            co.yieldFrame = FrameCount; co.kind = 0; co.waitingOn = null;
            switch (y)
            {
                case WaitForSeconds w: co.kind = 1; co.resumeAt = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: co.kind = 2; break;
                case Coroutine inner when !inner.done: co.kind = 3; co.waitingOn = inner; inner.waiter = co; break;
                case IEnumerator e:
                    var nested = StartCoroutine(co.owner, e, null);
                    if (nested != null && !nested.done) { co.kind = 3; co.waitingOn = nested; nested.waiter = co; }
                    break;
            }
        }

        static void Finish(Coroutine co)
        {
            if (co.done) return;
            co.done = true;
            coroutines.Remove(co);
            var w = co.waiter;
            if (w != null && !w.done && w.waitingOn == co) Step(w);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                bool ready = endOfFrame ? co.kind == 2
                    : (co.kind == 0 && co.yieldFrame < FrameCount) || (co.kind == 1 && co.yieldFrame < FrameCount && Time.time >= co.resumeAt);
                if (ready) Step(co);
                else if (co.kind == 3 && co.waitingOn.done) Step(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> match)
        {
            foreach (var co in coroutines.Where(c => ReferenceEquals(c.owner, mb) && match(c)).ToList()) { co.done = true; coroutines.Remove(co); }
        }

        // ---------------------------------------------------------------- Invoke
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate) =>
            invokes.Add(new InvokeEntry { mb = mb, name = name, time = Time.time + time, rate = rate });
        internal static void CancelInvoke(MonoBehaviour mb, string name) =>
            invokes.RemoveAll(i => ReferenceEquals(i.mb, mb) && (name == null || i.name == name));

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.mb.destroyed) { invokes.Remove(inv); continue; }
                if (inv.time > Time.time) continue;
                if (inv.rate > 0) inv.time += inv.rate; else invokes.Remove(inv);
                var m = FindMethod(inv.mb.GetType(), inv.name, 0);
                if (m == null) Debug.LogError($"Trying to Invoke method: {inv.mb.GetType().Name}.{inv.name} couldn't be called.");
                else Invoke(inv.mb, m, null);
            }
        }

        // ---------------------------------------------------------------- triggers and mouse
        static bool Related(Transform a, Transform b)
        {
            for (var t = a.parentT; !(t is null); t = t.parentT) if (ReferenceEquals(t, b)) return true;
            for (var t = b.parentT; !(t is null); t = t.parentT) if (ReferenceEquals(t, a)) return true;
            return false;
        }

        internal static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (var go in objects)
                if (go.InScene && go.activeInHierarchy)
                    foreach (var c in go.components) if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
            return list;
        }

        static void Triggers()
        {
            var cols = LiveColliders();
            // Pairs come from the bounding boxes of every enabled collider, with no check for a
            // trigger flag or a Rigidbody, and only Enter and Exit are sent; Unity needs a trigger
            // collider and a Rigidbody in the pair and also sends OnTriggerStay each frame the
            // overlap lasts.
            var boxes = cols.Select(c => (c, b: c.Box())).OrderBy(x => x.b.min.x).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count && boxes[j].b.min.x <= boxes[i].b.max.x; j++)
                {
                    var (a, ba) = boxes[i]; var (b, bb) = boxes[j];
                    if (ReferenceEquals(a.go, b.go) || !ba.Overlaps(bb) || Related(a.transform, b.transform)) continue;
                    now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            var live = new HashSet<Collider>(cols, ReferenceEqualityComparer.Instance);
            var old = overlaps;
            overlaps = now;
            foreach (var (a, b) in old)
                if (!now.Contains((a, b)) && live.Contains(a) && live.Contains(b))
                { SendToScripts(a.go, "OnTriggerExit", b); SendToScripts(b.go, "OnTriggerExit", a); }
            foreach (var (a, b) in now)
                if (!old.Contains((a, b)))
                {
                    if (a.destroyed || b.destroyed || !a.go.activeInHierarchy || !b.go.activeInHierarchy) { overlaps.Remove((a, b)); continue; }
                    SendToScripts(a.go, "OnTriggerEnter", b);
                    if (!b.destroyed && !a.destroyed) SendToScripts(b.go, "OnTriggerEnter", a);
                }
        }

        static void MouseMessages()
        {
            // Mobile: the mouse messages come from a pressed pointer, so nothing is cast while it is up.
            if (!Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0)) return;
            // Only OnMouseOver and OnMouseUp are sent, and only while the left button is held or
            // on its release; Unity also sends OnMouseEnter, OnMouseExit, OnMouseDown, OnMouseDrag
            // and OnMouseUpAsButton, and sends OnMouseOver on every hovered frame whether or not a
            // button is pressed.
            var cam = Camera.main;
            GameObject over = null;
            if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out var hit, float.PositiveInfinity)) over = hit.collider.go;
            if (Input.GetMouseButtonDown(0)) mouseDownObject = over;
            if (over != null) SendToScripts(over, "OnMouseOver", null);
            if (Input.GetMouseButtonUp(0))
            {
                if (mouseDownObject != null && mouseDownObject.activeInHierarchy) SendToScripts(mouseDownObject, "OnMouseUp", null);
                mouseDownObject = null;
            }
        }

        // ---------------------------------------------------------------- Instantiate
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                var clone = CloneAsset(original);
                clone.name = original.name + "(Clone)";
                return clone;
            }
            var srcRoot = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component src, Component dst)>();
            bool wasBuilding = building;
            building = true;
            GameObject root;
            try
            {
                root = CloneTree(srcRoot, null, map, pairs);
                foreach (var (src, dst) in pairs) CopyFields(src, dst, map, 0);
            }
            finally { building = wasBuilding; }
            root.name = srcRoot.name + "(Clone)";
            var rt = root.transform;
            rt.lp = position ?? srcRoot.transform.position;
            rt.lr = rotation ?? srcRoot.transform.rotation;
            RefreshTree(root);
            return original is Component ? (Object)map[original] : root;
        }

        static Object CloneAsset(Object original)
        {
            if (original is Material m) return new Material(m);
            if (original is Mesh mesh) return new Mesh { vertices = (Vector3[])mesh.vertices.Clone(), subMeshCount = mesh.subMeshCount };
            var type = original.GetType();
            var copy = (Object)Activator.CreateInstance(type, true);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            CopyFields(original, copy, map, 0);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeFlag = src.activeFlag;
            map[src] = go; map[src.transform] = go.transform;
            var t = go.transform;
            t.lp = src.transform.lp; t.lr = src.transform.lr; t.ls = src.transform.ls;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(go, copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.transform.children) CloneTree(child.gameObject, t, map, pairs);
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Fields Unity's serializer writes: public or [SerializeField], not static, readonly or
        /// [NonSerialized], of a serializable type. Engine types keep their state in such fields too.</summary>
        static FieldInfo[] SerializedFields(Type type)
        {
            if (serialized.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute))) continue;
                    bool engine = t.Assembly == typeof(Engine).Assembly;
                    if (!f.IsPublic && !engine && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (Serializable(f.FieldType, 0)) list.Add(f);
                }
            return serialized[type] = list.ToArray();
        }

        static bool Serializable(Type t, int depth)
        {
            if (depth > 3) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType(), depth + 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], depth + 1);
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            if (t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || t.IsGenericTypeDefinition) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Namespace?.StartsWith("System") != true;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
        }

        static object CopyValue(object v, Type type, Dictionary<object, object> map, int depth)
        {
            // A null value stays null in the clone; Unity's serializer gives a null string field
            // an empty string, a null array or List field an empty collection, and a null
            // serializable-class field a new instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, depth), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                var et = t.GetGenericArguments()[0];
                foreach (var e in list) copy.Add(CopyValue(e, et, map, depth));
                return copy;
            }
            if (depth > 7 || !Serializable(t, 0)) return null;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return v;
            object fresh;
            try { fresh = Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { fresh = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
            CopyFields(v, fresh, map, depth + 1);
            return fresh;
        }
    }
}
