// Stand-in for the Unity player: EngineHost is not a Unity API. It owns the scene, game time and
// the host's input, and runs frames at a fixed step of 1/60 s in Unity's order of messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>The game time of one frame: 1/60 s, unless a test plays at a lower frame rate.</summary>
        public static float FrameTime = 1f / 60f;
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        static string pendingScene;

        internal static int frame;
        internal static double time;
        internal static Vector3 mousePosition;
        internal static bool mouseHeld;
        internal static int mouseDownFrame = -1, mouseUpFrame = -1;

        /// <summary>Every line that the stand-ins printed ([audio], [anim], [scene], logs).</summary>
        public static readonly List<string> Output = new List<string>();
        /// <summary>Exceptions thrown by the game's messages and coroutines, and logged errors.</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>When false, lines are recorded in Output but not written to the console.</summary>
        public static bool Echo = true;

        public static void Print(string line)
        {
            lock (Output) Output.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        /// <summary>Destroys every object and clears time, input, prefabs, PlayerPrefs, scene handlers and the output.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            scene.Clear(); coroutines.Clear(); destroyQueue.Clear(); prefabs.Clear();
            pendingScene = null; frame = 0; time = 0; FrameTime = 1f / 60f;
            mousePosition = Vector3.zero; mouseHeld = false; mouseDownFrame = mouseUpFrame = -1;
            PlayerPrefs.DeleteAll();
            Application.internetReachability = NetworkReachability.NotReachable;
            SceneManager.activeScene = new Scene("Main");
            SceneManager.ClearLoaded();
            lock (Output) Output.Clear();
            Errors.Clear();
        }

        // ---- input ----
        public static void PointerAt(Vector3 screenPoint) { mousePosition = new Vector3(screenPoint.x, screenPoint.y, 0); }
        public static void Press() { mouseHeld = true; mouseDownFrame = frame + 1; }
        public static void Release() { mouseHeld = false; mouseUpFrame = frame + 1; }
        public static Vector3 ScreenPointOf(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }
        /// <summary>Presses and releases at the object's screen position, a frame each.</summary>
        public static void Tap(GameObject go)
        {
            PointerAt(ScreenPointOf(go));
            Press(); Step();
            Release(); Step();
        }
        /// <summary>Presses on the object, drags the pointer to a world point over the time given,
        /// holds it there for a few frames, releases.</summary>
        public static void Drag(GameObject go, Vector3 worldTarget, float seconds)
        {
            Vector3 from = ScreenPointOf(go), to = Camera.main.WorldToScreenPoint(worldTarget);
            PointerAt(from); Press(); Step();
            int frames = Math.Max(1, (int)(seconds / FrameTime));
            for (int i = 1; i <= frames + 3; i++) { PointerAt(Vector3.Lerp(from, to, i / (float)frames)); Step(); }
            Release(); Step();
        }

        // ---- running ----
        public static float Time { get { return (float)time; } }
        public static void Run(float seconds)
        {
            double end = time + seconds - FrameTime / 2;
            while (time < end) Step();
        }
        /// <summary>Runs frames until the condition holds or the game time given has passed.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            double end = time + maxSeconds;
            while (!condition())
            {
                if (time >= end) return false;
                Step();
            }
            return true;
        }

        public static void Step()
        {
            frame++;
            time += FrameTime;
            for (int guard = 0; guard < 10; guard++)
            {
                var toStart = Behaviours(false).Where(b => !b.started).ToList();
                if (toStart.Count == 0) break;
                foreach (Behaviour b in toStart)
                    if (!b.started && b.isActiveAndEnabled) { b.started = true; Invoke(b, "Start", new object[0]); }
            }
            // FixedUpdate runs once per frame here. Unity runs it on its own fixed step, so zero
            // or several times in a frame.
            Broadcast("FixedUpdate");
            Physics2D.StepTriggers();
            Physics.StepTriggers();
            Broadcast("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && !c.waitEndOfFrame && c.Ready()) Advance(c);
            Broadcast("LateUpdate");
            Camera cam = Camera.main;
            if (cam != null)
                foreach (Renderer r in scene.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Renderer>()).ToArray())
                    if (r.enabled && cam.Sees(r.transform.position))
                        foreach (Component c in r.gameObject.components.ToArray())
                            if (c is MonoBehaviour && ((Behaviour)c).enabled) Invoke(c, "OnWillRenderObject", new object[0]);
            Broadcast("OnGUI");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.waitEndOfFrame) { c.waitEndOfFrame = false; Advance(c); }
            foreach (var d in destroyQueue.ToArray())
                if (d.Value <= time + 1e-6) { destroyQueue.Remove(d); DestroyNow(d.Key); }
            coroutines.RemoveAll(c => c.done);
            if (pendingScene != null) LoadScene();
        }

        static IEnumerable<Behaviour> Behaviours(bool startedOnly)
        {
            foreach (GameObject go in scene.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b is MonoBehaviour && !b.destroyed && b.enabled && b.awoken && (!startedOnly || b.started)) yield return b;
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (Behaviour b in Behaviours(true).ToList())
                if (!b.destroyed && b.isActiveAndEnabled) Invoke(b, message, new object[0]);
        }

        // ---- scene bookkeeping ----
        internal static IEnumerable<GameObject> SceneObjects() { return scene.ToArray(); }
        internal static void Register(GameObject go) { if (!scene.Contains(go)) scene.Add(go); }
        internal static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            scene.Remove(go);
            foreach (Transform child in go.transform.children) MarkAsset(child.gameObject);
        }
        /// <summary>Keeps an object out of the scene as the prefab that Resources.Load gives for the path.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            if (prefab.transform.parent != null) prefab.transform.SetParent(null, true);
            MarkAsset(prefab);
            prefabs[path] = prefab;
        }
        internal static GameObject Prefab(string path)
        {
            GameObject go;
            return prefabs.TryGetValue(path, out go) ? go : null;
        }

        internal static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken) { c.awoken = true; Invoke(c, "Awake", new object[0]); }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !c.destroyed) Invoke(c, "OnEnable", new object[0]);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (go.isAsset) return;
            foreach (Component c in go.components.ToArray())
            {
                if (active) Wake(c);
                else
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.enabled && c.awoken) Invoke(c, "OnDisable", new object[0]);
                    if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, x => true);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) ActivationChanged(go, false);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                Behaviour b = comp as Behaviour;
                if (b != null && b.enabled && comp.awoken && comp.gameObject.activeInHierarchy) Invoke(comp, "OnDisable", new object[0]);
                if (comp.awoken) Invoke(comp, "OnDestroy", new object[0]);
                if (comp is MonoBehaviour) StopCoroutines((MonoBehaviour)comp, x => true);
                comp.gameObject.components.Remove(comp);
            }
            obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken) Invoke(c, "OnDestroy", new object[0]);
                if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, x => true);
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            go.destroyed = true;
            scene.Remove(go);
        }

        internal static void QueueScene(string name) { pendingScene = name; }
        static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in scene.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
            SceneManager.activeScene = new Scene(name);
            Print("[scene] " + name);
            SceneManager.RaiseLoaded();
        }

        // ---- messages ----
        /// <summary>Calls a Unity message (private ones too) on a component; false if it has none.</summary>
        internal static bool Invoke(Component target, string name, object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] call = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                call[i] = i < args.Length ? args[i] : (ps[i].HasDefaultValue ? ps[i].DefaultValue : null);
            try
            {
                object result = m.Invoke(target, call);
                IEnumerator routine = result as IEnumerator;
                if (routine != null && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, routine);
            }
            catch (TargetInvocationException e) { Fail(target, name, e.InnerException); }
            catch (ArgumentException e) { Fail(target, name, e); }
            return true;
        }

        static void Fail(Object target, string where, Exception e)
        {
            string text = target.GetType().Name + "." + where + ": " + e;
            Errors.Add(text);
            Print("[error] " + text);
        }

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && !x.IsGenericMethod));
                methods[key] = found = list.ToArray();
            }
            return found.FirstOrDefault(x => x.GetParameters().Length == argCount) ?? found.FirstOrDefault();
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            // An inactive owner silently gets a finished coroutine here, where Unity logs an error
            // instead.
            if (!owner.gameObject.activeInHierarchy) { c.done = true; return c; }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines) if (c.owner == (object)owner && which(c)) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Fail(c.owner, "coroutine", e); c.done = true; return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; return; }
                    continue;
                }
                object y = top.Current;
                c.waitFrame = frame + 1;
                if (y is WaitForSeconds) { c.waitUntil = time + ((WaitForSeconds)y).seconds; }
                else if (y is WaitForEndOfFrame) c.waitEndOfFrame = true;
                else if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                else if (y is Coroutine) { if (((Coroutine)y).done) continue; c.waitFor = (Coroutine)y; c.waitFrame = 0; }
                else if (y is CustomYieldInstruction) { c.waitCondition = (CustomYieldInstruction)y; c.waitFrame = 0; }
                return;
            }
        }
    }

    public class YieldInstruction { }

    public class CustomYieldInstruction : YieldInstruction
    {
        /// <summary>
        /// Unity declares keepWaiting abstract. Here it defaults to false, so a subclass that does
        /// not override it never waits.
        /// </summary>
        public virtual bool keepWaiting { get { return false; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, waitEndOfFrame;
        internal int waitFrame;
        internal double waitUntil;
        internal Coroutine waitFor;
        internal CustomYieldInstruction waitCondition;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }

        internal bool Ready()
        {
            if (owner.destroyed || !owner.gameObject.activeInHierarchy) { done = true; return false; }
            if (waitFrame > EngineHost.frame || waitUntil > EngineHost.time + 1e-6) return false;
            if (waitFor != null && !waitFor.done) return false;
            if (waitCondition != null && waitCondition.keepWaiting) return false;
            waitFor = null; waitCondition = null; waitUntil = 0;
            return true;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step of FrameTime every frame. Unity's deltaTime varies with the real length of
        /// each frame and with Time.timeScale.
        /// </summary>
        public static float deltaTime { get { return EngineHost.FrameTime; } }
        public static float time { get { return (float)EngineHost.time; } }
        public static int frameCount { get { return EngineHost.frame; } }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return EngineHost.mousePosition; } }
        /// <summary>
        /// Buttons other than 0 always read as not pressed here; Unity reports the right and middle
        /// buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && EngineHost.mouseDownFrame == EngineHost.frame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && EngineHost.mouseUpFrame == EngineHost.frame; }
        public static bool GetMouseButton(int button) { return button == 0 && EngineHost.mouseHeld; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1136 by 640 screen; Unity gives the real window size.
        /// </summary>
        public static int width { get { return 1136; } }
        public static int height { get { return 640; } }
    }
}
