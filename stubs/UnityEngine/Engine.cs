// Stand-in for Unity's player loop (UnityEngine): messages, frames, time, Invoke, coroutines and
// scene loading through the builders a host registers. The host drives it with Engine.frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Per frame, sends Start and Update, fires due Invoke calls, steps coroutines, then loads a
    /// requested scene after destroying the old root objects.
    /// </summary>
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour target; public string method; public double time; }

        /// <summary>One builder per scene name; a builder creates the scene's objects.</summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static string activeScene = "", pendingScene;
        internal static int frameCount;
        static bool building;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static void send(Component c, string message)
        {
            string key = c.GetType().FullName + "." + message;
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) m.Invoke(c, null);
        }

        /// <summary>Sends Awake, OnEnable and OnDisable to what changed under this object.</summary>
        internal static void refresh(GameObject g)
        {
            if (building) return;
            bool active = g.activeInHierarchy;
            foreach (Component c in g.components.ToArray())
            {
                if (c.destroyed) continue;
                if (active && !c.awoken) { c.awoken = true; send(c, "Awake"); }
                bool live = active && (!(c is Behaviour b) || b.enabled);
                if (live != c.live) { c.live = live; send(c, live ? "OnEnable" : "OnDisable"); }
            }
            foreach (Transform child in g.transform.children.ToArray()) refresh(child.gameObject);
        }

        /// <summary>What Unity's serializer gives a new component: "" for strings, empty arrays, new
        /// [Serializable] objects.</summary>
        internal static void fillSerializedFields(object target)
        {
            // Null List fields stay null here, while Unity's serializer gives them empty lists;
            // nested [Serializable] objects are made only for types in this assembly.
            for (Type t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.GetValue(target) != null || f.FieldType.IsValueType) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(target, "");
                    else if (f.FieldType.IsArray) f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.Assembly == typeof(Engine).Assembly && (f.FieldType.Attributes & TypeAttributes.Serializable) != 0 && !f.FieldType.IsSubclassOf(typeof(Object)))
                    {
                        object value = Activator.CreateInstance(f.FieldType);
                        f.SetValue(target, value);
                        fillSerializedFields(value);
                    }
                }
        }

        /// <summary>Builds the scene's objects, then wakes them, as Unity does once the inspector
        /// values are set.</summary>
        static void loadScene(string name)
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null) Object.Destroy(g);
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            activeScene = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null) refresh(g);
        }

        /// <summary>One frame of the given length: Start, Update, Invoke, coroutines, then a pending
        /// scene load.</summary>
        public static void frame(float seconds)
        {
            frameCount++;
            // Unlike Unity, no maximumDeltaTime cap applies, so one long frame counts at its full
            // length.
            Time.deltaTime = seconds * Time.timeScale;
            Time.unscaledTimeAsDouble += seconds;
            Time.timeAsDouble += Time.deltaTime;
            // Only Start and Update are sent; Unity's FixedUpdate and LateUpdate never run here.
            foreach (Component c in components())
                if (c.live && !c.started && !c.destroyed) { c.started = true; send(c, "Start"); }
            foreach (Component c in components())
                if (c.live && c.started && !c.destroyed) send(c, "Update");
            foreach (Invocation i in invokes.ToArray())
                if (i.time <= Time.timeAsDouble + 1e-6 && invokes.Remove(i) && !i.target.destroyed)
                    i.target.GetType().GetMethod(i.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(i.target, null);
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                else if (co.due() && !co.step()) coroutines.Remove(co);
            }
            keysDown.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                loadScene(name);
            }
        }

        static List<Component> components()
        {
            List<Component> all = new List<Component>();
            foreach (GameObject g in objects.ToArray()) all.AddRange(g.components);
            return all;
        }

        public static void pressKey(KeyCode key) { keysDown.Add(key); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static double timeAsDouble { get; internal set; }
        public static double unscaledTimeAsDouble { get; internal set; }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        int frame;
        double until;
        bool realtime;

        /// <summary>Runs to the next yield; false once the routine has ended.</summary>
        internal bool step()
        {
            if (!routine.MoveNext()) return false;
            frame = Engine.frameCount;
            realtime = routine.Current is WaitForSecondsRealtime;
            // Yielding a Coroutine or any other instruction only waits one frame here, while Unity
            // waits for a yielded coroutine to finish.
            if (routine.Current is WaitForSeconds w) until = Time.timeAsDouble + w.seconds;
            else if (routine.Current is WaitForSecondsRealtime r) until = Time.unscaledTimeAsDouble + r.seconds;
            else until = 0;
            return true;
        }

        internal bool due()
        {
            return Engine.frameCount > frame && (realtime ? Time.unscaledTimeAsDouble : Time.timeAsDouble) + 1e-6 >= until;
        }
    }
}
