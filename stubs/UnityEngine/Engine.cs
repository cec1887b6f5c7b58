// Stand-in for the Unity engine's player loop: the host API (Engine) that tests and the start program drive, plus Time, Input and Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Headless host of the scene: each Step runs one frame; time comes only from here.</summary>
    public static class Engine
    {
        internal sealed class Pending { public MonoBehaviour owner; public string method; public double due; public int frame; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static int loadingAsset;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Called once per frame after the Update pass (DOTween's tick).</summary>
        public static readonly List<Action> FrameHooks = new List<Action>();

        /// <summary>The scene's root objects, in creation order.</summary>
        public static IReadOnlyList<GameObject> Roots => roots;

        /// <summary>Empties the world: destroys every scene object, clears timers, input and loaded assets; Time back to 0.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            Coroutines.running.Clear();
            Physics2D.touching.Clear();
            Resources.cache.Clear();
            Time.now = Time.deltaTime = Time.frameCount = 0;
            Input.pending = Input.down = false;
            Input.mousePosition = Vector3.zero;
        }

        /// <summary>A press at a screen point: Input.mousePosition moves there and GetMouseButtonDown(0) is true during the next frame.</summary>
        public static void Press(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.pending = true;
        }

        /// <summary>Runs frames of dt seconds until that much loop time has passed.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (int i = (int)Math.Ceiling(seconds / dt - 1e-4); i > 0; i--) Step(dt);
        }

        /// <summary>One frame: Start, trigger overlaps, Update, FrameHooks, Invoke, coroutines, animations, LateUpdate,
        /// end-of-frame coroutines, then the destroys that are due.</summary>
        public static void Step(float dt = 1f / 30f)
        {
            Time.frameCount++;
            Time.deltaTime = dt;
            Time.now += dt;
            Input.down = Input.pending;
            Input.pending = false;
            foreach (MonoBehaviour mb in Collect<MonoBehaviour>())
            {
                if (mb.started || !mb.awoken || !Live(mb)) continue;
                mb.started = true;
                if (Call(mb, "Start", null, false, out object r) && r is IEnumerator e) Coroutines.Start(mb, e);
            }
            Physics2D.Simulate();
            Pass("Update");
            foreach (Action hook in FrameHooks.ToArray())
            {
                try { hook(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            foreach (Pending p in invokes.ToArray())
            {
                if (p.due > Time.now + 1e-5 || p.frame > Time.frameCount || !invokes.Remove(p)) continue;
                if (!Call(p.owner, p.method, null, false, out _)) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
            }
            Coroutines.Tick(false);
            foreach (Animation a in Collect<Animation>()) if (a.enabled) a.Advance(dt);
            Pass("LateUpdate");
            Coroutines.Tick(true);
            foreach (var d in destroyQueue.ToArray())
            {
                if (d.Value > Time.now + 1e-5) continue;
                destroyQueue.Remove(d);
                DestroyNow(d.Key);
            }
        }

        static bool Live(Behaviour b) => b.enabled && !b.destroyed && b.go.activeInHierarchy;

        static void Pass(string message)
        {
            foreach (MonoBehaviour mb in Collect<MonoBehaviour>())
            {
                if (mb.started && Live(mb) && FindMethod(mb.GetType(), message, 0) != null) Call(mb, message, null, false, out _);
            }
        }

        /// <summary>Active scene objects, depth-first in hierarchy order.</summary>
        internal static List<GameObject> ActiveObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in roots.ToArray()) AddActive(go, list);
            return list;
        }

        static void AddActive(GameObject go, List<GameObject> list)
        {
            if (!go.activeSelf || go.destroyed) return;
            list.Add(go);
            foreach (Transform t in go.transform.children) AddActive(t.gameObject, list);
        }

        internal static List<T> Collect<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject go in ActiveObjects()) foreach (Component c in go.components) if (c is T t && !c.destroyed) list.Add(t);
            return list;
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (go.isAsset || was == now) return;
            if (now) Activate(go);
            else Deactivate(go);
        }

        /// <summary>Awake (once) and OnEnable for an object that just became active and its active children.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (go.activeInHierarchy && !c.destroyed) Wake(c);
            foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeInHierarchy) Activate(t.gameObject);
        }

        internal static void Wake(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null, false, out _);
            }
            if (c is Behaviour b && b.enabled && !b.enabledCalled && !b.destroyed && b.go.activeInHierarchy)
            {
                b.enabledCalled = true;
                b.EngineEnabled();
                if (mb != null) Call(mb, "OnEnable", null, false, out _);
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Disable(c);
            foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeSelf) Deactivate(t.gameObject);
        }

        static void Disable(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null) Coroutines.Stop(co => co.owner == mb);
            if (!(c is Behaviour b) || !b.enabledCalled) return;
            b.enabledCalled = false;
            if (mb != null) Call(mb, "OnDisable", null, false, out _);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.enabled) Wake(b);
            else if (b.enabledCalled)
            {
                b.enabledCalled = false;
                if (b is MonoBehaviour mb) Call(mb, "OnDisable", null, false, out _);
            }
        }

        /// <summary>Destroys at once: OnDisable/OnDestroy, coroutines and invokes stopped, detached from the tree.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is GameObject go)
            {
                DestroyTree(go);
                if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
                else roots.Remove(go);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
            go.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            Disable(c);
            if (c is MonoBehaviour mb)
            {
                invokes.RemoveAll(p => p.owner == mb);
                if (mb.awoken) Call(mb, "OnDestroy", null, false, out _);
            }
            c.destroyed = true;
        }

        /// <summary>The instance method of that name and argument count (any access), most derived first.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition) { found = m; break; }
                }
            }
            return methods[key] = found;
        }

        /// <summary>Calls a message on mb, logging exceptions as Unity does; false when mb has no such method.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg, bool hasArg, out object result)
        {
            result = null;
            MethodInfo m = FindMethod(mb.GetType(), name, hasArg ? 1 : 0) ?? FindMethod(mb.GetType(), name, hasArg ? 0 : 1);
            if (m == null) return false;
            try { result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }
    }

    /// <summary>Loop time: advanced only by Engine.Step.</summary>
    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup => (float)now;
        public static int frameCount { get; internal set; }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
    }

    /// <summary>Input set by Engine.Press: the press is down during one frame.</summary>
    public static class Input
    {
        internal static bool pending, down;

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        /// <summary>The host presses the mouse, so no touch is ever down.</summary>
        public static int touchCount => 0;

        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
    }

    /// <summary>A portrait phone screen of 1080x1920 pixels.</summary>
    public sealed class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }
}
