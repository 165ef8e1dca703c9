// Stand-in for UnityEngine (engine): UnityEngine.SceneManagement (scenes the host registers by build
// index and name, each a method that builds that scene's objects), UnityEngine.Input (axes, touches,
// gyro and mouse that the host sets; an unknown axis throws as in Unity) and UnityEngine.Events.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool IsValid() { return name != null; }
        public bool isLoaded { get { return name != null; } }
    }

    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public static class SceneManager
    {
        private class Entry
        {
            public int index;
            public string name;
            public Action build;
        }

        private static readonly List<Entry> scenes = new List<Entry>();
        private static Scene active = new Scene { name = "", buildIndex = -1 };
        public static int sceneCountInBuildSettings { get { return scenes.Count; } }

        internal static void ResetScenes()
        {
            scenes.Clear();
            active = new Scene { name = "", buildIndex = -1 };
        }

        /// <summary>Host: registers a scene of the build settings; build makes its objects.</summary>
        public static void Register(int buildIndex, string name, Action build)
        {
            scenes.RemoveAll(e => e.index == buildIndex);
            scenes.Add(new Entry { index = buildIndex, name = name, build = build });
        }

        /// <summary>Host: names the scene that is open at start (its objects are already built).</summary>
        public static void SetActiveForHost(int buildIndex)
        {
            Entry e = scenes.Find(x => x.index == buildIndex);
            active = new Scene { name = e != null ? e.name : "", buildIndex = buildIndex };
        }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Load(scenes.Find(e => e.index == sceneBuildIndex), sceneBuildIndex.ToString()); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Load(scenes.Find(e => e.name == sceneName), sceneName); }

        private static AsyncOperation Load(Entry entry, string what)
        {
            if (entry == null)
            {
                Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            // First end of frame: the load has progressed; second: the old scene goes and the new one is built.
            Host.endOfFrame += () =>
            {
                op.progress = 0.9f;
                Host.endOfFrame += () =>
                {
                    Host.UnloadScene();
                    active = new Scene { name = entry.name, buildIndex = entry.index };
                    Time.levelLoadTime = Time.time;
                    entry.build?.Invoke();
                    op.progress = 1f;
                    op.isDone = true;
                };
            };
            return op;
        }
    }
}

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 rotationRate { get; set; }
        public Vector3 rotationRateUnbiased { get; set; }
        public Vector3 gravity { get; set; } = new Vector3(0f, -1f, 0f);
        public Vector3 userAcceleration { get; set; }
        public Quaternion attitude { get; set; } = Quaternion.identity;
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32 }

    public static class Input
    {
        private static Dictionary<string, float> axes = new Dictionary<string, float>();
        private static List<Touch> touchList = new List<Touch>();
        private static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Gyroscope gyro { get; private set; } = new Gyroscope();
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }

        internal static void ResetState()
        {
            axes = new Dictionary<string, float>();
            foreach (string name in new[] { "Horizontal", "Vertical", "Fire1", "Fire2", "Fire3", "Jump", "Mouse X", "Mouse Y", "Mouse ScrollWheel", "Submit", "Cancel" })
                axes[name] = 0f;
            touchList = new List<Touch>();
            keys = new HashSet<KeyCode>();
            gyro = new Gyroscope();
            mousePosition = Vector3.zero;
        }

        /// <summary>Host: sets an axis of the input settings (defines it when new).</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        /// <summary>Host: the touches of this frame.</summary>
        public static void SetTouches(params Touch[] value) { touchList = new List<Touch>(value); }
        /// <summary>Host: a key held down.</summary>
        public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }

        public static float GetAxis(string axisName)
        {
            if (!axes.TryGetValue(axisName, out float value))
                throw new ArgumentException("Input Axis " + axisName + " is not setup.\n To change the input settings use: Edit -> Settings -> Input");
            return value;
        }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static bool GetButton(string buttonName) { return GetAxis(buttonName) != 0f; }
        public static Touch GetTouch(int index) { return touchList[index]; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButton(int button) { return false; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>A call wired in the inspector: a target object, a method name and, for a static
    /// argument, its value. Serialized, so Instantiate points the target at the copy.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public bool dynamic = true;
        public object argument;
        [NonSerialized] private MethodInfo method;

        internal void Invoke(object[] args)
        {
            if (!target) return;
            if (method == null)
            {
                int count = dynamic ? args.Length : (argument == null ? 0 : 1);
                foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                    if (m.Name == methodName && m.GetParameters().Length == count) { method = m; break; }
                if (method == null) { Debug.LogError("Missing method " + methodName + " on " + target); return; }
            }
            try { method.Invoke(target, dynamic ? args : (argument == null ? null : new[] { argument })); }
            catch (TargetInvocationException e) { Host.Report(e.InnerException); }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        [NonSerialized] private List<Delegate> runtime = new List<Delegate>();

        public int GetPersistentEventCount() { return persistentCalls.Count; }

        /// <summary>Host: wires a call as the inspector would (the delegate's target must be a UnityEngine.Object).</summary>
        public void AddPersistentListener(Delegate call)
        {
            persistentCalls.Add(new PersistentCall { target = (Object)call.Target, methodName = call.Method.Name, dynamic = true });
        }
        /// <summary>Host: wires a call with a static argument set in the inspector.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, dynamic = false, argument = argument });
        }

        protected void AddDelegate(Delegate d) { (runtime ??= new List<Delegate>()).Add(d); }
        protected void RemoveDelegate(Delegate d) { (runtime ??= new List<Delegate>()).Remove(d); }
        public void RemoveAllListeners() { (runtime ??= new List<Delegate>()).Clear(); }

        protected void InvokeAll(params object[] args)
        {
            foreach (PersistentCall call in persistentCalls.ToArray()) call.Invoke(args);
            foreach (Delegate d in (runtime ??= new List<Delegate>()).ToArray())
            {
                try { d.DynamicInvoke(args); }
                catch (TargetInvocationException e) { Host.Report(e.InnerException); }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddDelegate(call); }
        public void RemoveListener(UnityAction call) { RemoveDelegate(call); }
        public void Invoke() { InvokeAll(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddDelegate(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveDelegate(call); }
        public void Invoke(T0 arg0) { InvokeAll(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { AddDelegate(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { RemoveDelegate(call); }
        public void Invoke(T0 arg0, T1 arg1) { InvokeAll(arg0, arg1); }
    }
}
