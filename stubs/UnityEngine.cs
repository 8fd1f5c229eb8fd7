// Stand-in for the game engine's core (namespace UnityEngine): objects, components, the life
// cycle, messages, Invoke and coroutines. Not the engine: a plain host that lets the scripts run.
// The host (example/, tests/) builds a scene and runs it with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        string object_name = "";
        public virtual string name { get => object_name; set => object_name = value; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = !a, b_null = !b;
            return a_null || b_null ? a_null && b_null : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && !this;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The original is cast to GameObject, so passing a component throws InvalidCastException
        /// here, while the engine clones that component's whole object and returns the copy's
        /// matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone((GameObject)(Object)original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)(Object)Engine.Clone((GameObject)(Object)original, position, rotation);
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static Object[] FindObjectsOfType(Type type)
            => Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, in_scene = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => in_scene && !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        /// <summary>
        /// Awake and OnEnable wait for the next Refresh, which comes from SetActive, enabled or the
        /// next Frame, while the engine calls them inside AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
            => transform.Hierarchy().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        /// <summary>
        /// Inactive parents are searched as well, while the engine's GetComponentInParent skips
        /// inactive objects unless told to include them.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            if (!Engine.Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Transform t in transform.Hierarchy().ToList())
                if (t.gameObject.activeInHierarchy && Engine.Deliver(t.gameObject, methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that was never defined just gives an empty array here, or null from
        /// FindGameObjectWithTag, while the engine throws for a tag that is not in its tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
            => Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, live, started;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
        internal virtual void EngineStep() { }
    }

    public class Behaviour : Component
    {
        internal bool is_enabled = true;
        public bool enabled
        {
            get => is_enabled;
            set { is_enabled = value; if (gameObject != null) Engine.Refresh(gameObject); }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int ready_frame;
        internal float ready_time, ready_realtime;
        internal bool done;
    }

    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime { internal float seconds; public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; } }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        /// <summary>
        /// The engine's string overload stops only coroutines started by that name; here it stops
        /// routines whose iterator type name starts with "&lt;" plus the method name, which holds
        /// for a routine written as that method.
        /// </summary>
        public void StopCoroutine(string methodName)
            => Engine.coroutines.ForEach(c => { if (c.owner == this && c.routine.GetType().Name.StartsWith("<" + methodName + ">")) c.done = true; });
        public void StopAllCoroutines() => Engine.coroutines.ForEach(c => { if (c.owner == this) c.done = true; });

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>The host's side of the engine: the scene, the frame loop, prefabs.</summary>
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(Object obj, float time)> doomed = new List<(Object, float)>();
        public static int frameCount;
        public static float realtime;
        public static bool quit;
        /// <summary>False while the host builds the scene; the first frame loads it.</summary>
        static bool playing;
        /// <summary>Message names (and "Instantiate") that the host wants logged as they happen.</summary>
        public static HashSet<string> trace = new HashSet<string>();

        /// <summary>Empties the scene and the engine's statics; a seed makes Random repeatable.</summary>
        public static void Reset(int seed = 1)
        {
            scene.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear(); trace.Clear();
            frameCount = 0; realtime = 0; quit = playing = false;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            Random.InitState(seed);
            PlayerPrefs.DeleteAll();
        }

        /// <summary>Takes a hierarchy out of the scene: a prefab asset that Instantiate copies.</summary>
        public static GameObject Asset(GameObject root)
        {
            foreach (Transform t in root.transform.Hierarchy()) { t.gameObject.in_scene = false; scene.Remove(t.gameObject); }
            return root;
        }

        /// <summary>Runs frames of 1/fps seconds for the given real seconds, or until Quit.</summary>
        public static void Run(float seconds, int fps = 30)
        {
            for (int i = 0; i < seconds * fps && !quit; i++) Frame(1f / fps);
        }

        public static void Frame(float dt)
        {
            playing = true;
            frameCount++;
            realtime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (GameObject g in scene.ToList()) Refresh(g, false);
            var live = scene.SelectMany(g => g.components).Where(c => c.live).ToList();
            foreach (Component c in live)
                if (c.live && !c.started) { c.started = true; Call(c, "Start"); }
            foreach (Component c in live)
                if (c.live && c.started) { c.EngineStep(); Call(c, "Update"); }
            List<(MonoBehaviour target, string method, float time)> due;
            while ((due = invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList()).Count > 0)
                foreach (var i in due)
                {
                    invokes.Remove(i);
                    if (i.target) Call(i.target, i.method);
                }
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && frameCount >= c.ready_frame && Time.time >= c.ready_time && realtime >= c.ready_realtime)
                    Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var d in doomed.Where(d => d.time <= Time.time).ToList()) { doomed.Remove(d); DestroyNow(d.obj); }
        }

        internal static void Step(Coroutine c)
        {
            if (!c.owner || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext()) { c.done = true; return; }
            c.ready_frame = frameCount + 1;
            // Only the two wait types delay longer; any other yielded value, such as a Coroutine,
            // resumes on the next frame here, while the engine waits for a yielded coroutine to
            // finish.
            if (c.routine.Current is WaitForSeconds w) c.ready_time = Time.time + w.seconds;
            if (c.routine.Current is WaitForSecondsRealtime r) c.ready_realtime = realtime + r.seconds;
        }

        /// <summary>Awake, OnEnable and OnDisable as objects and components switch on and off.</summary>
        internal static void Refresh(GameObject g, bool children = true)
        {
            if (!playing || !g.in_scene || g.destroyed) return;
            bool active = g.activeInHierarchy;
            foreach (Component c in g.components.ToList())
            {
                if (active && !c.awoken) { c.awoken = true; Call(c, "Awake"); }
                bool live = active && (!(c is Behaviour b) || b.enabled);
                if (live == c.live) continue;
                c.live = live;
                Call(c, live ? "OnEnable" : "OnDisable");
                if (!active) coroutines.ForEach(r => { if (r.owner == c) r.done = true; });
            }
            if (children)
                foreach (Transform t in g.transform.children.ToList()) Refresh(t.gameObject);
        }

        internal static void Call(Component c, string method)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
        }

        /// <summary>Calls the named method on every component of the object; false if none has it.</summary>
        internal static bool Deliver(GameObject g, string method, object value)
        {
            bool received = false;
            if (trace.Contains(method)) Debug.Log(method + "(" + value + ") -> " + g.name);
            foreach (Component c in g.components.ToList())
            {
                MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                if (m == null) continue;
                received = true;
                ParameterInfo[] p = m.GetParameters();
                object[] args = p.Length == 0 ? null : new[] { value == null || p[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p[0].ParameterType) };
                try { m.Invoke(c, args); }
                catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
            }
            return received;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) doomed.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            void end(Component k)
            {
                if (k.live) Call(k, "OnDisable");
                if (k.awoken) Call(k, "OnDestroy");
                k.destroyed = true;
            }
            if (obj is Component c)
            {
                end(c);
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject g = (GameObject)obj;
            foreach (Transform t in g.transform.Hierarchy().Reverse().ToList())
            {
                t.gameObject.components.ForEach(end);
                t.gameObject.destroyed = true;
                scene.Remove(t.gameObject);
            }
            g.transform.parent?.children.Remove(g.transform);
        }

        /// <summary>
        /// Copies a hierarchy with each component's fields (each copy owns its arrays, lists, tables
        /// and clip states), points references inside it at the copy's own parts, puts it in the
        /// scene and wakes it.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyObject(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.transform.position = position ?? original.transform.position;
            copy.transform.rotation = rotation ?? original.transform.rotation;
            if (trace.Contains("Instantiate")) Debug.Log("Instantiate " + copy.name + " at " + copy.transform.position);
            Refresh(copy);
            return copy;
        }

        static GameObject CopyObject(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Skip(1))
            {
                var k = (Component)Activator.CreateInstance(c.GetType(), true);
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children)
                CopyObject(child.gameObject, map).transform.SetParentLocal(copy.transform);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).is_enabled = b.is_enabled;
            // Every instance field is copied, private and unserialized ones and tables included,
            // while the engine's Instantiate copies only serialized fields and leaves the rest at
            // their initial values.
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mine)) return mine;
            if (value is Array a && !(value is string))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IDictionary d)
            {
                var copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry e in d) copy[e.Key] = Remap(e.Value, map);
                return copy;
            }
            if (value is IList l)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in l) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is AnimationState s) return new AnimationState { name = s.name, length = s.length, speed = s.speed };
            return value;
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1f;
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Application.Report(message, LogType.Log);
        public static void LogError(object message) => Application.Report(message, LogType.Error);
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static string identifier = "", companyName = "";

        internal static void Report(object message, LogType type)
        {
            Console.WriteLine((type == LogType.Error ? "ERROR: " : "") + message);
            logMessageReceived?.Invoke(message?.ToString(), "", type);
        }

        /// <summary>
        /// This only logs the address, while the engine hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            foreach (GameObject g in Engine.scene.ToList())
                foreach (Component c in g.components.ToList()) Engine.Call(c, "OnApplicationQuit");
            Engine.quit = true;
        }
    }
}
