// Plain stand-in for the Unity engine: the host side that the example drives (scenes, frames, input,
// prefabs, animation events), and the Time, Input, Cursor and SceneManager statics the scripts read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host registers scenes, sets the input fields and calls Step for each frame of a fixed
    /// 1/60 s, and scripts' messages are found by name through reflection.
    /// </summary>
    public static class Engine
    {
        public const float frameTime = 1f / 60;
        public static TextWriter log = Console.Out;

        // This frame's input, set by the host: keys and axes last one frame, mouse buttons until changed.
        public static HashSet<string> keys = new HashSet<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> buttons = new HashSet<string>();
        public static bool[] mouse = new bool[3];
        internal static bool[] lastMouse = new bool[3];
        public static Vector3 mousePosition;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<(Animator animator, double due, string method)> animationEvents = new List<(Animator, double, string)>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneName, pendingScene;
        internal static bool building;
        internal static long frame;
        internal static double now => frame / 60.0;

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Marks an object as an asset: outside the scene, only Instantiate makes live copies.</summary>
        public static void Prefab(GameObject g) { g.asset = true; }

        /// <summary>A clip event: method is sent to the animator's object time seconds after trigger is
        /// set, or every time seconds while the object is active when trigger is null.</summary>
        public static void AddEvent(Animator animator, string trigger, float time, string method)
        {
            animator.events.Add((trigger, time, method));
        }

        internal static bool Live(GameObject g) => !(g is null) && !g.destroyed && !g.isAsset;

        public static void LoadScene(string name)
        {
            // Old objects are only marked destroyed and get no OnDisable or OnDestroy, which Unity
            // sends when a scene unloads.
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            animationEvents.Clear();
            Physics.pairs.Clear();
            sceneName = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (Component c in components.ToList())
                if (Live(c.gameObject) && c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || building) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled) Send(b, "OnEnable");
        }

        internal static void Activate(GameObject g, bool on)
        {
            if (building || !Live(g)) return;
            foreach (Component c in g.components.ToList())
            {
                if (on) Wake(c);
                else if (c is Behaviour b && b.awoken && b.enabled) Send(b, "OnDisable");
            }
            if (!on)
                foreach (Coroutine co in coroutines)
                    if (ReferenceEquals(co.owner.gameObject, g)) co.done = true;
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.active) Activate(child.gameObject, on);
        }

        /// <summary>Calls a message by name, private ones too. An exception is printed, as Unity's console
        /// would, and the frame goes on.</summary>
        internal static void Send(Component target, string name, object arg = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                log.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + type.Name + "." + name + ")");
            }
        }

        internal static void Advance(Coroutine c)
        {
            c.frame = frame;
            if (!c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            // Only WaitForSeconds delays. Anything else yielded, a nested coroutine included,
            // resumes on the next frame, where Unity waits for that coroutine to end.
            c.resumeAt = now + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        static void StartNew(List<Component> list)
        {
            foreach (Component c in list)
                if (c is MonoBehaviour b && !b.started && Runs(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
        }

        /// <summary>One frame: Start, Update, coroutines, physics, animation events, destroys, scene load.</summary>
        public static void Step()
        {
            frame++;
            List<Component> snapshot = components.ToList();
            StartNew(snapshot);
            // No FixedUpdate or LateUpdate is sent, and physics with its messages runs once after
            // Update, not in fixed steps before it as in Unity.
            foreach (Component c in snapshot)
                if (c is MonoBehaviour b && b.started && Runs(b)) Send(b, "Update");

            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (!Live(c.owner.gameObject) || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.frame < frame && now >= c.resumeAt - 1e-9) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);

            // A behaviour enabled or made during this frame starts before its first physics step.
            StartNew(components.ToList());
            Physics.Step();

            foreach (Animator a in components.OfType<Animator>().ToList())
                if (Live(a.gameObject) && a.gameObject.activeInHierarchy)
                {
                    double before = a.clock;
                    a.clock += frameTime;
                    foreach (var e in a.events.Where(e => e.trigger == null))
                        if (Math.Floor(a.clock / e.time) > Math.Floor(before / e.time)) a.gameObject.SendMessage(e.method);
                }
            foreach (var e in animationEvents.Where(e => now >= e.due - 1e-9).ToList())
            {
                animationEvents.Remove(e);
                if (Live(e.animator.gameObject) && e.animator.gameObject.activeInHierarchy) e.animator.gameObject.SendMessage(e.method);
            }

            foreach (Object o in destroyQueue.ToList()) Remove(o);
            destroyQueue.Clear();

            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            keys.Clear();
            axes.Clear();
            // Buttons are cleared too, so GetButton is true only on frames the host sets it, not
            // while held as in Unity.
            buttons.Clear();
            Array.Copy(mouse, lastMouse, 3);
        }

        static bool Runs(Behaviour b) => b.enabled && Live(b.gameObject) && b.gameObject.activeInHierarchy;

        static void Remove(Object o)
        {
            // No OnDestroy is sent, and a component destroyed alone gets no OnDisable either,
            // where Unity sends both.
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                components.Remove(c);
                return;
            }
            GameObject g = (GameObject)o;
            if (g.destroyed) return;
            if (Live(g) && g.activeInHierarchy) Activate(g, false);
            g.transform.parent?.children.Remove(g.transform);
            foreach (Component part in g.GetComponentsInChildren<Component>())
            {
                part.gameObject.destroyed = true;
                objects.Remove(part.gameObject);
                components.Remove(part);
            }
        }

        /// <summary>Copies the hierarchy with every component. Fields that point inside it are pointed at
        /// the copy; arrays and lists are copied; anything else stays shared.</summary>
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(original, null, map);
            building = wasBuilding;
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from)
                    for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || t.Assembly == typeof(Engine).Assembly))
                                f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            if (position != null)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            if (Live(copy) && copy.activeInHierarchy) Activate(copy, true);
            return copy;
        }

        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject c = new GameObject(g.name, g.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = g.tag, layer = g.layer, active = g.active };
            c.transform.SetParent(parent, false);
            map[g] = c;
            map[g.transform] = c.transform;
            foreach (Component part in g.components)
                if (!(part is Transform)) map[part] = c.AddComponent(part.GetType());
            foreach (Transform child in g.transform.children) CopyTree(child.gameObject, c.transform, map);
            return c;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float deltaTime => Engine.frameTime;
    }

    public static class Input
    {
        public static bool GetKeyDown(string name) => Engine.keys.Contains(name);
        public static bool GetMouseButtonDown(int button) => Engine.mouse[button] && !Engine.lastMouse[button];
        public static bool GetMouseButton(int button) => Engine.mouse[button];
        public static bool GetMouseButtonUp(int button) => !Engine.mouse[button] && Engine.lastMouse[button];
        /// <summary>
        /// This returns the host's raw value, or 0 if unset, with none of the smoothing Unity
        /// applies to key axes.
        /// </summary>
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButton(string buttonName) => Engine.buttons.Contains(buttonName);
        public static Vector3 mousePosition => Engine.mousePosition;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        /// <summary>
        /// A plain field that moves or hides no cursor, unlike Unity.
        /// </summary>
        public static CursorLockMode lockState;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name => Engine.sceneName;
    }

    public static class SceneManager
    {
        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
        public static Scene GetActiveScene() => new Scene();
    }
}
