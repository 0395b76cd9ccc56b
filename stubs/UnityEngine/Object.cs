// Stand-in for the Unity engine (not Unity's code): objects, components, the scene and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string ownName;

        public virtual string name { get { return ownName; } set { ownName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Clone(original);
            GameObject go = copy as GameObject ?? ((Component)copy).gameObject;
            go.transform.position = position;
            go.transform.rotation = rotation;
            return copy;
        }

        static Object Clone(Object original)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            copy.transform.SetParentRaw(null);
            copy.name = src.name + "(Clone)";
            Engine.Register(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0], false);
            go.tag = src.tag; go.layer = src.layer; go.activeSelfRaw = src.activeSelf;
            map[src] = go; map[src.transform] = go.transform;
            foreach (Component c in src.components)
                if (!(c is Transform)) map[c] = go.AddComponentRaw(c.GetType());
            foreach (Transform child in src.transform.children)
                ((GameObject)CopyTree(child.gameObject, map)).transform.SetParentRaw(go.transform);
            return go;
        }

        /// <summary>
        /// Unity copies only serialized fields when it instantiates, but this stub copies every
        /// instance field declared below Component, private and non-serialized ones included. An
        /// array is copied element by element, and a dictionary is rebuilt through its type's
        /// copying constructor. A List or any other class instance stays shared with the original,
        /// whereas Unity deep-copies a serialized list.
        /// </summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.Name != "parentRaw" && f.Name != "children") f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IDictionary d) return Activator.CreateInstance(v.GetType(), d);
            return v;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.objects.ToList())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                found.AddRange(go.components.Where(type.IsInstanceOfType));
            }
            return found.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfRaw = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] types) : this(name, types, true) { }

        internal GameObject(string name, Type[] types, bool register)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (register) Engine.Register(this);
            foreach (Type t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public bool activeSelf { get { return activeSelfRaw; } }
        public bool activeInHierarchy
        {
            get { return activeSelfRaw && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfRaw) return;
            bool was = activeInHierarchy;
            activeSelfRaw = value;
            if (Engine.objects.Contains(this) && was != activeInHierarchy)
                foreach (GameObject go in SelfAndDescendants())
                    if (go.activeSelfRaw || go == this) Engine.ActiveChanged(go, value);
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in transform.children.ToList())
                foreach (GameObject g in c.gameObject.SelfAndDescendants()) yield return g;
        }

        internal Component AddComponentRaw(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type t)
        {
            Component c = AddComponentRaw(t);
            if (!Engine.building && Engine.objects.Contains(this) && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>()
        {
            return SelfAndDescendants().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// The options argument is ignored here; in Unity, RequireReceiver logs an error when no
        /// component has the method.
        /// </summary>
        public void SendMessage(string method, SendMessageOptions options)
        {
            foreach (Component c in components.ToList()) Engine.Call(c, method);
        }

        public static GameObject Find(string name)
        {
            // Only an exact name matches here; Unity's Find also accepts a slash-separated path
            // through the hierarchy.
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            if (Engine.Step(co)) Engine.coroutines.Add(co);
            return co;
        }

        public Coroutine StartCoroutine(string method)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>
    /// Not Unity API: the part of the engine that the host and the tests drive. Scenes are builders
    /// that the host registers; Frame runs one fixed 0.02 s frame in Unity's order.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        internal static string pendingLoad;
        internal static AsyncOperation pendingAsync;
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        public static bool quit;
        public static readonly List<Exception> errors = new List<Exception>();

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            pendingDestroy.Clear(); coroutines.Clear(); touching.Clear();
            pendingLoad = null; pendingAsync = null; quit = false; errors.Clear();
            Time.time = 0; Time.frameCount = 0;
            Input.Clear();
            Resources.registry.Clear();
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            coroutines.Clear(); touching.Clear();
            Application.loadedLevelName = name;
            building = true;
            try { scenes[name](); } finally { building = false; }
            var built = objects.Where(g => g.activeInHierarchy).ToList();
            foreach (GameObject go in built) foreach (Component c in go.components.ToList()) Awake(c);
            foreach (GameObject go in built) foreach (Component c in go.components.ToList()) Enable(c);
        }

        internal static void Register(GameObject go)
        {
            foreach (GameObject g in go.SelfAndDescendants()) if (!objects.Contains(g)) objects.Add(g);
            if (building || !go.activeInHierarchy) return;
            var all = go.SelfAndDescendants().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            foreach (Component c in all) Awake(c);
            foreach (Component c in all) Enable(c);
        }

        internal static void Unregister(GameObject go)
        {
            foreach (GameObject g in go.SelfAndDescendants()) objects.Remove(g);
        }

        static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            Call(c, "Awake");
        }

        static void Enable(Component c)
        {
            if (!(c is Behaviour b) || b.enabled) Call(c, "OnEnable");
        }

        internal static void Wake(Component c) { Awake(c); Enable(c); }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToList())
            {
                if (active && !c.awoken) { Wake(c); continue; }
                if (c.awoken && (!(c is Behaviour b) || b.enabled)) Call(c, active ? "OnEnable" : "OnDisable");
            }
            if (!active) coroutines.RemoveAll(co => co.owner.gameObject == go);
        }

        /// <summary>
        /// Unlike Unity, no OnDestroy message is ever sent, and a destroyed component gets no
        /// OnDisable. Only a destroyed active GameObject sends OnDisable to its enabled scripts.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    foreach (Component c in go.SelfAndDescendants().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList())
                        if (c.awoken && (!(c is Behaviour b) || b.enabled)) Call(c, "OnDisable");
                Unregister(go);
                go.transform.SetParentRaw(null);
                foreach (GameObject g in go.SelfAndDescendants().ToList())
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                }
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static bool Call(Component c, string method, object arg = null)
        {
            var key = (c.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
                methods[key] = m;
            }
            if (m == null) return false;
            try { m.Invoke(c, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                errors.Add(e.InnerException);
                Console.Error.WriteLine(e.InnerException);
            }
            return true;
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && objects.Contains(b.gameObject); }

        /// <summary>
        /// One frame: time, Start, FixedUpdate, triggers, input events (a click, as Unity's event
        /// system sends it), Update, coroutines, OnGUI, destroys, scene load.
        /// </summary>
        public static void Frame(Action events = null)
        {
            Time.deltaTime = 0.02f;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            var all = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in all) if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
            Run(all, "FixedUpdate");
            Triggers();
            if (events != null)
                try { events(); }
                catch (Exception e) { errors.Add(e); Console.Error.WriteLine(e); }
            Run(all, "Update");
            foreach (Coroutine co in coroutines.ToList())
                if (coroutines.Contains(co) && Live(co.owner) && Ready(co.waitFor) && !Step(co)) coroutines.Remove(co);
            Run(all, "OnGUI");
            foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
            if (pendingAsync != null)
            {
                pendingAsync.progress = Mathf.Min(0.9f, pendingAsync.progress + 0.05f);
                if (pendingAsync.progress >= 0.9f && pendingLoad == null) { pendingLoad = pendingAsync.scene; pendingAsync.isDone = true; pendingAsync.progress = 1; }
            }
            Input.EndFrame();
            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                if (pendingAsync != null && pendingAsync.scene == name) pendingAsync = null;
                LoadScene(name);
            }
        }

        static void Run(List<MonoBehaviour> all, string method)
        {
            foreach (MonoBehaviour b in all) if (b.started && Live(b)) Call(b, method);
        }

        /// <summary>
        /// Only an AsyncOperation is waited on here. Any other yielded value, such as a
        /// WaitForSeconds, resumes the coroutine on the next frame, where Unity would wait out the
        /// seconds.
        /// </summary>
        static bool Ready(object wait)
        {
            if (wait is AsyncOperation a) return a.isDone;
            return true;
        }

        internal static bool Step(Coroutine co)
        {
            if (!co.routine.MoveNext()) return false;
            co.waitFor = co.routine.Current;
            return true;
        }

        /// <summary>
        /// Unlike Unity, OnTriggerStay is never sent. Only Enter and Exit are sent, found by
        /// comparing this frame's overlapping bounds with last frame's.
        /// </summary>
        static void Triggers()
        {
            var cols = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider mover in cols.Where(c => c is CharacterController || c.GetComponent<Rigidbody>() != null))
                foreach (Collider other in cols)
                {
                    if (other.gameObject == mover.gameObject || !(mover.isTrigger || other.isTrigger)) continue;
                    if (!mover.bounds.Intersects(other.bounds)) continue;
                    now.Add(mover.id < other.id ? (mover, other) : (other, mover));
                }
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Notify(pair, "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
                if (pair.Item1 != null && pair.Item2 != null) Notify(pair, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Notify((Collider, Collider) pair, string method)
        {
            foreach (MonoBehaviour b in pair.Item1.gameObject.components.OfType<MonoBehaviour>().ToList()) if (Live(b)) Call(b, method, pair.Item2);
            foreach (MonoBehaviour b in pair.Item2.gameObject.components.OfType<MonoBehaviour>().ToList()) if (Live(b)) Call(b, method, pair.Item1);
        }
    }
}
