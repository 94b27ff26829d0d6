// Stand-in for Unity's player loop (life cycle, Instantiate, coroutines, scene and resource loading),
// with the host-side calls that are not Unity's API: Frame, Pointer, Key, AddScene, AddResource,
// Prefab and Reset. Unity is not available here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> makers = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int loading;
        internal static string pendingScene;

        /// <summary>Raised by Reset, so stand-ins clear their own singletons.</summary>
        public static event Action Resetting;
        public static string SceneName { get; private set; }
        public static IEnumerable<GameObject> Objects => Scene();

        public static void AddScene(string name, Action build) => scenes[name] = build;
        public static void AddResource(string path, Func<Object> make) => makers[path] = make;
        /// <summary>Takes a hierarchy out of the scene: a prefab asset, only ever instantiated.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (Transform t in root.transform.Tree())
            {
                t.gameObject.asset = true;
                objects.Remove(t.gameObject);
            }
            return root;
        }
        public static void Pointer(Vector2 screen, bool held)
        {
            Input.pointer = screen;
            Input.held = held;
        }
        public static void Key(KeyCode key, bool held)
        {
            if (held) Input.keys.Add(key); else Input.keys.Remove(key);
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Frame(float seconds = 0.02f)
        {
            if (pendingScene != null) Load();
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += seconds;
            for (int pass = 0; pass < 10; pass++)
            {
                Behaviour[] fresh = Behaviours().Where(b => !b.started).ToArray();
                if (fresh.Length == 0) break;
                foreach (Behaviour b in fresh)
                    if (Alive(b) && !b.started)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
            }
            // FixedUpdate runs once per frame here whenever timeScale is above zero; Unity runs it
            // on a fixed timestep, so zero or several times in a frame.
            if (Time.timeScale > 0) Each("FixedUpdate");
            Each("Update");
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && c.frame != Time.frameCount && Alive(c.owner) && (c.waiting == null || c.waiting())) Step(c);
            Each("LateUpdate");
            foreach (Object o in doomed.ToArray()) Kill(o);
            doomed.Clear();
            Input.held0 = Input.held;
            Input.keys0 = new HashSet<KeyCode>(Input.keys);
        }

        /// <summary>Clears objects, PlayerPrefs, time, input and the stand-ins' singletons.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            foreach (Object o in loaded.Values) o.destroyed = true;
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            loaded.Clear();
            pendingScene = null;
            SceneName = null;
            PlayerPrefs.prefs.Clear();
            Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Input.pointer = Vector3.zero;
            Input.held = Input.held0 = false;
            Input.keys.Clear();
            Input.keys0.Clear();
            Resetting?.Invoke();
        }

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.kept) Kill(g);
            SceneName = name;
            loading++;
            try { scenes[name](); }
            finally { loading--; }
            foreach (GameObject g in objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
                        if (!b.awoken) Wake(b);
        }

        internal static Object LoadResource(string path)
        {
            if (loaded.TryGetValue(path, out Object o)) return o;
            if (!makers.TryGetValue(path, out Func<Object> make)) return null;
            loading++;
            try { o = make(); }
            finally { loading--; }
            if (o is GameObject g) Prefab(g);
            return loaded[path] = o;
        }

        internal static void Register(GameObject g) => objects.Add(g);
        internal static IEnumerable<GameObject> Scene() => objects.Where(g => !g.destroyed && !g.dying).ToArray();
        internal static IEnumerable<Component> Live(Type type) =>
            Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.Dead && !c.dying);

        static IEnumerable<Behaviour> Behaviours() => Live(typeof(Behaviour)).Cast<Behaviour>().Where(b => b.enabled && b.awoken).ToArray();
        static bool Alive(Behaviour b) => b.enabled && !b.Dead && !b.dying && !b.gameObject.dying && b.gameObject.activeInHierarchy;
        static void Each(string method)
        {
            foreach (Behaviour b in Behaviours())
                if (b.started && Alive(b)) Call(b, method);
        }

        /// <summary>Awake once, then OnEnable, as when an object becomes active.</summary>
        internal static void Wake(Component c)
        {
            if (loading > 0 || c.gameObject.asset || !(c is Behaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy && !b.Dead) Call(b, "OnEnable");
        }

        /// <summary>Sends what a change of activeInHierarchy sends, after SetActive or SetParent.</summary>
        internal static void Moved(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (was == now || g.asset) return;
            foreach (Transform t in g.transform.Tree())
            {
                if (!t.gameObject.m_Active) continue;
                foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>().ToArray())
                {
                    if (now) Wake(b);
                    else if (b.awoken && b.enabled) Call(b, "OnDisable");
                    if (!now) routines.RemoveAll(c => c.owner == (object)b && (c.done = true));
                }
            }
        }

        internal static void Send(GameObject g, string method, object value)
        {
            if (!g.activeInHierarchy) return;
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
                if (Alive(b)) Call(b, method, value);
        }

        internal static void Call(Behaviour b, string method, object value = null)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                methods[(type, method)] = m;
            }
            if (m == null) return;
            // A message method that returns IEnumerator, such as a Start coroutine, is only
            // invoked here, so its body never runs; Unity starts it as a coroutine.
            try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { Report(type.Name + "." + method, e.InnerException); }
        }

        static void Report(string where, Exception e) =>
            Console.WriteLine("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which) =>
            routines.RemoveAll(c => c.owner == (object)owner && which(c) && (c.done = true));

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(c.owner.GetType().Name + " coroutine", e); more = false; }
            c.frame = Time.frameCount;
            c.waiting = null;
            if (!more)
            {
                c.done = true;
                routines.Remove(c);
                return;
            }
            // Any other yielded value, WaitForEndOfFrame included, resumes on the next frame;
            // Unity resumes WaitForEndOfFrame at the end of the same frame.
            object y = c.routine.Current;
            if (y is WaitForSeconds w)
            {
                float until = Time.time + w.seconds - 1e-4f;
                c.waiting = () => Time.time >= until;
            }
            else if (y is WaitForSecondsRealtime r)
            {
                float until = Time.unscaledTime + r.seconds - 1e-4f;
                c.waiting = () => Time.unscaledTime >= until;
            }
            else if (y is Coroutine other) c.waiting = () => other.done;
            else if (y is IEnumerator e)
            {
                Coroutine sub = Start(c.owner, e);
                c.waiting = () => sub.done;
            }
        }

        internal static void Destroy(Object o)
        {
            if (o is GameObject g) g.dying = true;
            else if (o is Component c) c.dying = true;
            doomed.Add(o);
        }

        /// <summary>
        /// Nothing is sent here when an object or component is removed; Unity sends OnDisable to
        /// enabled active behaviours and OnDestroy to those that have been awoken.
        /// </summary>
        static void Kill(Object o)
        {
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject g = (GameObject)o;
            if (g.destroyed) return;
            g.transform.parent?.children.Remove(g.transform);
            foreach (Transform t in g.transform.Tree())
            {
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
                routines.RemoveAll(r => r.owner.gameObject == (object)t.gameObject && (r.done = true));
            }
        }

        /// <summary>Instantiate: copies the hierarchy and Unity's serialized fields, pointing references inside it at the copies.</summary>
        internal static Object Clone(Object original)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            loading++;
            try
            {
                copy = Copy(src, map);
                foreach (KeyValuePair<object, object> pair in map.ToArray())
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            finally { loading--; }
            copy.name = src.name + "(Clone)";
            if (copy.activeInHierarchy)
                foreach (Transform t in copy.transform.Tree())
                    if (t.gameObject.activeInHierarchy)
                        foreach (Component c in t.gameObject.components.ToArray()) Wake(c);
            return (Object)map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            g.tag = src.tag;
            g.m_Active = src.m_Active;
            g.transform.lp = src.transform.lp;
            g.transform.lr = src.transform.lr;
            g.transform.ls = src.transform.ls;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components.Skip(1))
                map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in src.transform.children)
                Copy(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic && !f.IsNotSerialized || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            // Any struct is copied whole here; Unity copies only the serialized fields of a custom
            // struct, and only when that struct is marked serializable.
            if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (v is Array a)
            {
                Array b = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
                return b;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v) l.Add(CopyValue(x, map));
                return l;
            }
            // A field whose class is not marked serializable keeps the original's instance here;
            // Unity does not copy it, so the clone keeps its initializer value.
            if (!t.IsSerializable) return v;
            object n = RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, n, map);
            return n;
        }
    }
}
