// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// null checks on destroyed objects, messages looked up by name, Instantiate's serialized copy, Destroy
// and DontDestroyOnLoad. Written from the game's calls; not Unity's code.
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
        [NonSerialized] readonly int id = ++nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return id; }
        /// <summary>
        /// Only the name is returned, whereas Unity's ToString adds the type in brackets, as in
        /// Cube (UnityEngine.GameObject).
        /// </summary>
        public override string ToString() { return name; }

        static bool IsNull(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) Engine.pendingDestroys.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null, false); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return Engine.Clone(original, go => go.transform.SetParent(parent, worldPositionStays));
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, go => { go.transform.position = position; go.transform.rotation = rotation; });
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).Where(c => c).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;
        readonly Transform tr;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            tr = new Transform();
            Attach(tr);
            all.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (tr.parent is null || tr.parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActivityChanged(this, was);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.FillSerialized(c);
            Engine.Wake(this, c);
            return c;
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Engine.Tree(this).Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components.Where(c => !c.destroyed).OfType<T>()).ToArray();
        }

        /// <summary>
        /// A message that no component handles is dropped silently here, whereas Unity's
        /// SendMessage by default logs an error when it finds no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) Engine.Call(mb, methodName, value);
        }

        /// <summary>
        /// A tag that no active object carries gives null here, whether the tag is defined or not,
        /// unlike Unity, which throws for a tag not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool enabledState = true;
        public bool enabled
        {
            get { return enabledState; }
            set
            {
                if (enabledState == value) return;
                enabledState = value;
                if (this is MonoBehaviour mb && mb.awoken && go.activeInHierarchy)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return enabledState && go.activeInHierarchy; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator routine;
        internal readonly MonoBehaviour owner;
        internal bool done;
        internal int yieldFrame;
        internal float resumeTime;
        internal Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal bool Ready
        {
            get { return Time.frameCount > yieldFrame && Time.time >= resumeTime && (waitFor == null || waitFor.done); }
        }

        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { done = true; return; }
            yieldFrame = Time.frameCount;
            resumeTime = 0f;
            waitFor = null;
            switch (routine.Current)
            {
                case WaitForSeconds w: resumeTime = Time.time + w.seconds; break;
                case Coroutine c: waitFor = c; break;
                case IEnumerator e: waitFor = owner.StartCoroutine(e); break;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        [NonSerialized] internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            routines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in routines.Where(c => c.routine == routine)) c.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in routines) c.done = true;
        }

        /// <summary>
        /// The delay runs as a coroutine of this component, so StopAllCoroutines or deactivating
        /// the object cancels it, and an inactive object cannot start it at all. In Unity,
        /// StopAllCoroutines leaves a pending Invoke alone.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeRoutine(methodName, time));
        }

        IEnumerator InvokeRoutine(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }
    }

    /// <summary>The player loop of the stand-in: lifecycle, frames, destroys and scene loads.</summary>
    static class Engine
    {
        internal static readonly List<(Object obj, float time)> pendingDestroys = new List<(Object, float)>();
        internal static int suspendWake;
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToList())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            if (messages.TryGetValue((type, name, args), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return messages[(type, name, args)] = m;
        }

        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Find(mb.GetType(), name, arg == null ? 0 : 1) ?? (arg != null ? Find(mb.GetType(), name, 0) : null);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        static readonly List<GameObject> waiting = new List<GameObject>();

        internal static void Wake(GameObject go, Component only = null)
        {
            if (suspendWake > 0) { if (!waiting.Contains(go)) waiting.Add(go); return; }
            if (!go.activeInHierarchy) return;
            foreach (var mb in (only != null ? new List<Component> { only } : go.components.ToList()).OfType<MonoBehaviour>())
            {
                if (mb.destroyed || !go.activeInHierarchy) continue;
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                if (mb.enabled && !mb.destroyed && go.activeInHierarchy) Call(mb, "OnEnable");
            }
        }

        internal static void Resume()
        {
            if (--suspendWake > 0) return;
            var list = waiting.ToList();
            waiting.Clear();
            foreach (var g in list)
                if (g.activeInHierarchy) foreach (var mb in g.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList()) Wake(g, mb);
        }

        internal static void ActivityChanged(GameObject go, bool was)
        {
            if (go.activeInHierarchy == was) return;
            foreach (var g in Tree(go).Where(g => g.active).ToList())
            {
                if (was) Disable(g);
                else Wake(g);
            }
        }

        static void Disable(GameObject g)
        {
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                mb.StopAllCoroutines();
            }
        }

        internal static void DestroyNow(Object obj)
        {
            // A Transform does not take this component path, so destroying one destroys its whole
            // GameObject, whereas Unity refuses to destroy a Transform and logs an error.
            if (obj is Component c && !(c is Transform))
            {
                if (c.destroyed) return;
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                    mb.StopAllCoroutines();
                    Call(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go is null || go.destroyed) return;
            if (go.activeInHierarchy) foreach (var g in Tree(go).Where(g => g.activeInHierarchy).ToList()) Disable(g);
            foreach (var g in Tree(go).ToList())
            {
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
            }
            foreach (var g in Tree(go).ToList())
            {
                g.destroyed = true;
                foreach (var comp in g.components) comp.destroyed = true;
                GameObject.all.Remove(g);
            }
            go.transform.Detach();
        }

        /// <summary>Runs one frame of dt seconds: Start, fixed steps, Update, coroutines, destroys, scene load.</summary>
        internal static void Frame(float dt)
        {
            Time.frameCount++;
            // deltaTime is not capped here, whereas Unity limits it to Time.maximumDeltaTime, a
            // third of a second by default. A long frame here therefore runs its full time's worth
            // of FixedUpdate steps in the loop below.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var mb in Live())
                if (!mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                }
            Time.fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (Time.fixedAccumulator >= Time.fixedDeltaTime)
            {
                Time.fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
            }
            Time.deltaTime = frameDelta;
            Each("Update");
            foreach (var mb in Live())
            {
                foreach (var c in mb.routines.ToList())
                    if (!c.done && mb.gameObject.activeInHierarchy && !mb.destroyed && c.Ready) c.Step();
                mb.routines.RemoveAll(c => c.done);
            }
            EndOfFrame();
            Input.NextFrame();
        }

        static List<MonoBehaviour> Live()
        {
            return GameObject.all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Each(string message)
        {
            foreach (var mb in Live())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, message);
        }

        static void EndOfFrame()
        {
            var due = pendingDestroys.Where(p => p.time <= Time.time).ToList();
            pendingDestroys.RemoveAll(p => p.time <= Time.time);
            foreach (var p in due) DestroyNow(p.obj);
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>Copies a hierarchy as Instantiate does: new components, serialized fields copied, inner references remapped.</summary>
        internal static T Clone<T>(T original, Action<GameObject> place) where T : Object
        {
            var srcRoot = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            suspendWake++;
            var root = CloneTree(srcRoot, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            root.name = srcRoot.name + "(Clone)";
            place(root);
            Resume();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = dst;
            map[src.transform] = dst.transform;
            waiting.Add(dst);
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children.ToList())
                CloneTree(child.gameObject, map).transform.SetParent(dst.transform, false);
            return dst;
        }

        static bool Serialized(FieldInfo f, bool engine)
        {
            if (f.IsStatic || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (engine) return true;
            return !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && SerializableType(f.FieldType);
        }

        static bool SerializableType(Type t)
        {
            if (t.IsArray) return SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f, engine)) yield return f;
            }
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when v.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, map));
                    return copy;
            }
            if (v.GetType().IsValueType) return v;
            var obj = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, obj, map);
            return obj;
        }

        /// <summary>As Unity's serializer does, a new component's serialized strings, lists and [Serializable] objects are never null.</summary>
        internal static void FillSerialized(object c)
        {
            foreach (var f in Fields(c.GetType()))
            {
                var t = f.FieldType;
                if (f.GetValue(c) != null || t.IsValueType || typeof(Object).IsAssignableFrom(t) || f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else f.SetValue(c, Activator.CreateInstance(t, true));
            }
        }
    }
}
