// Stand-in for UnityEngine (engine): UnityEngine.SceneManagement (scenes the host registers by build
// index and name, each a method that builds that scene's objects), UnityEngine.Input (axes, touches,
// gyro that the host sets; an unknown axis throws as in Unity) and UnityEngine.Events.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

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

        public static Scene GetActiveScene() { return active; }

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
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 rotationRateUnbiased { get; set; }
    }

    public static class Input
    {
        private static Dictionary<string, float> axes = new Dictionary<string, float>();
        private static List<Touch> touchList = new List<Touch>();

        public static Gyroscope gyro { get; private set; } = new Gyroscope();
        public static int touchCount { get { return touchList.Count; } }

        internal static void ResetState()
        {
            axes = new Dictionary<string, float>();
            foreach (string name in new[] { "Horizontal", "Vertical", "Fire1", "Fire2", "Fire3", "Jump", "Mouse X", "Mouse Y", "Mouse ScrollWheel", "Submit", "Cancel" })
                axes[name] = 0f;
            touchList = new List<Touch>();
            gyro = new Gyroscope();
        }

        /// <summary>Host: sets an axis of the input settings (defines it when new).</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        /// <summary>Host: the touches of this frame.</summary>
        public static void SetTouches(params Touch[] value) { touchList = new List<Touch>(value); }

        public static float GetAxis(string axisName)
        {
            if (!axes.TryGetValue(axisName, out float value))
                throw new ArgumentException("Input Axis " + axisName + " is not setup.\n To change the input settings use: Edit -> Settings -> Input");
            return value;
        }
        public static Touch GetTouch(int index) { return touchList[index]; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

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
        public void Invoke() { InvokeAll(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddDelegate(call); }
        public void Invoke(T0 arg0) { InvokeAll(arg0); }
    }
}
