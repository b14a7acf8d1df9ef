// Stand-in for the game engine (Unity): the host driver, the frame loop, coroutines and cloning.
// Not the engine. The host (example/, tests) plays the engine's part with Engine.Load, Scenes, Step,
// Run and Reset, and builds a scene's objects in code by the names the scripts look up.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scripts without the engine. Load destroys every object, builds the next scene while
    /// messages are held back, then wakes the new objects. Each Step advances time and calls Start,
    /// FixedUpdate, Update, coroutines, LateUpdate, OnGUI, end-of-frame coroutines and queued
    /// destroys, in that order, and then performs any requested scene load. Messages are found by
    /// reflection and cached per type, name and argument count.
    /// </summary>
    public static class Engine
    {
        // The builder used when the game itself loads a scene; a scene with no builder loads empty.
        public static Dictionary<string, Action> Scenes { get; } = new Dictionary<string, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static AsyncOperation pendingAsync;
        internal static int frame;
        static int suspended;
        static float fixedTime;
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Component> enabledState = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Ends the current scene, makes `scene` the active one, runs `build`, then wakes the new objects.
        public static void Load(string scene, Action build)
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            destroyQueue.Clear();
            coroutines.Clear();
            pendingScene = null;
            pendingAsync = null;
            activeScene = scene;
            suspended++;
            try { build?.Invoke(); }
            finally { suspended--; }
            foreach (GameObject go in objects.ToArray()) Refresh(go, false);
        }

        // An object that is not in the scene (an asset): never found, woken or updated; Instantiate copies it in.
        public static GameObject Prefab(string name, params Type[] types)
        {
            var go = new GameObject(name) { isPrefab = true };
            foreach (Type t in types) go.AddComponent(t);
            return go;
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += 1 / 60f) Step();
        }

        // One frame.
        public static void Step(float dt = 1 / 60f)
        {
            frame++;
            Time.unscaledDeltaTime = dt;
            Time.realtimeSinceStartup += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;

            RunStarts();
            fixedTime += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;
            Input.DispatchMouse();
            Broadcast("Update");
            RunCoroutines(false);
            Broadcast("LateUpdate");
            // OnGUI is called once per frame, unlike Unity, which calls it once per GUI event, at
            // least for layout and for repaint.
            Broadcast("OnGUI");
            RunCoroutines(true);
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            Input.EndFrame();

            // An async load requested in frame N completes at the end of frame N+1, whatever the
            // scene's size. This is unlike Unity, which loads in the background over a varying
            // number of frames.
            if (pendingAsync != null && pendingAsync.requestFrame < frame)
            {
                pendingAsync.isDone = true;
                pendingScene = pendingAsync.sceneName;
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                Scenes.TryGetValue(name, out Action build);
                Load(name, build);
            }
        }

        // No objects, time 0, timeScale 1, input, prefs and device values cleared.
        public static void Reset()
        {
            Load("", null);
            objects.Clear();
            components.Clear();
            colliders.Clear();
            awoken.Clear();
            enabledState.Clear();
            started.Clear();
            Scenes.Clear();
            frame = 0;
            fixedTime = 0;
            Time.time = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            Screen.orientation = ScreenOrientation.Portrait;
            SystemInfo.supportsVibration = true;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            Application.Clear();
            Handheld.Clear();
            Physics.Clear();
        }

        static void RunStarts()
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !started.Contains(c) && enabledState.Contains(c))
                {
                    started.Add(c);
                    object result = Invoke(mb, "Start");
                    if (result is IEnumerator routine) mb.StartCoroutine(routine);
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && started.Contains(c) && enabledState.Contains(c)) Invoke(mb, message);
        }

        // Calls a message on the component if its class (or a base class) declares it, whatever its access.
        internal static object Invoke(Component c, string message, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), message, args.Length);
            if (m == null) return null;
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
            return methods[key] = found;
        }

        // Brings each component's Awake, OnEnable and OnDisable up to date with its object's state.
        internal static void Refresh(GameObject go, bool children = true)
        {
            if (suspended > 0 || go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed || !(c is Behaviour b))
                    continue;
                if (active && awoken.Add(c) && c is MonoBehaviour) Invoke(c, "Awake");
                bool on = active && b.enabled;
                if (on && enabledState.Add(c)) { if (c is MonoBehaviour) Invoke(c, "OnEnable"); }
                else if (!on && enabledState.Remove(c) && c is MonoBehaviour) Invoke(c, "OnDisable");
                if (!active) coroutines.RemoveAll(r => r.owner == c);
            }
            if (children)
                foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        /// <summary>
        /// Destroying calls OnDisable but never OnDestroy, unlike Unity, which calls OnDestroy on
        /// each destroyed script whose object had been active.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (enabledState.Remove(c) && c is MonoBehaviour) Invoke(c, "OnDisable");
                c.destroyed = true;
                coroutines.RemoveAll(r => r.owner == c);
                c.gameObject.components.Remove(c);
                components.Remove(c);
                if (c is Collider col) colliders.Remove(col);
                awoken.Remove(c);
                started.Remove(c);
            }
            else o.destroyed = true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.Ready(endOfFrame)) c.Advance();
            coroutines.RemoveAll(c => c.done);
        }

        internal static GameObject Clone(GameObject original) => Clone(original, original.transform.position, original.transform.rotation);

        // Copies the object with its children and components; references into the copied hierarchy
        // point at the copies. Awake and OnEnable run before it returns.
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone;
            suspended++;
            try
            {
                clone = CloneTree(original, map);
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                clone.name = original.name + "(Clone)";
                clone.transform.position = position;
                clone.transform.rotation = rotation;
            }
            finally { suspended--; }
            Refresh(clone);
            return clone;
        }

        static GameObject CloneTree(GameObject from, Dictionary<Object, Object> map)
        {
            var go = new GameObject(from.name) { tag = from.tag, layer = from.layer };
            if (!from.activeSelf) go.SetActive(false);
            map[from] = go;
            map[from.transform] = go.transform;
            go.transform.localPosition = from.transform.localPosition;
            go.transform.localRotation = from.transform.localRotation;
            go.transform.localScale = from.transform.localScale;
            foreach (Component c in from.components)
                if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in from.transform.children)
            {
                GameObject copy = CloneTree(child.gameObject, map);
                copy.transform.parent = go.transform;
                copy.transform.localPosition = child.localPosition;
                copy.transform.localRotation = child.localRotation;
                copy.transform.localScale = child.localScale;
            }
            return go;
        }

        // The engine copies serialized fields: all of its own components' data, and a script's public
        // or [SerializeField] fields.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t.Assembly != engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain serializable class, is shared by
            // the original and the copy. This is unlike Unity, which serializes such a field by
            // value, so the clone gets its own instance.
            return value;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal int requestFrame;
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        int yieldFrame;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        // A coroutine never resumes in the frame it yielded, but for WaitForEndOfFrame.
        internal bool Ready(bool endOfFrame)
        {
            if (waitFor is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || Engine.frame <= yieldFrame) return false;
            switch (waitFor)
            {
                case WaitForSeconds _: return Time.time >= resumeAt - 1e-5f;
                case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= resumeAt - 1e-5f;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal void Advance()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!moved) { stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                waitFor = top.Current;
                yieldFrame = Engine.frame;
                if (waitFor is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                if (waitFor is WaitForSecondsRealtime r) resumeAt = Time.realtimeSinceStartup + r.seconds;
                return;
            }
            done = true;
        }
    }
}
