// Stand-in for UnityEngine (engine): the player loop. Not a Unity type: the host program (the
// example, the tests) uses it to do what Unity's player does: reset the world, run frames with a
// fixed frame time, build prefabs, and register scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        /// <summary>Real seconds of one frame (unscaled).</summary>
        public static float frameTime = 0.02f;
        /// <summary>Exceptions thrown by message methods, coroutines and invokes (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Addresses given to Application.OpenURL.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>When false, Debug.Log* does not print to the console (it still raises logMessageReceived).</summary>
        public static bool printLog = true;
        public static string deviceUniqueIdentifier = "device-0001";

        private static List<GameObject> objects = new List<GameObject>();
        private static List<Coroutine> coroutines = new List<Coroutine>();
        private static List<Invocation> invocations = new List<Invocation>();
        private static List<Object> pendingDestroy = new List<Object>();
        private static int building;
        private static float fixedAccumulator;
        private static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static Action endOfFrame;

        /// <summary>A fresh world: no objects, clock at zero, PlayerPrefs read from the given file.</summary>
        public static void Reset(string playerPrefsPath)
        {
            // The old world ends as on quit: each object gets OnDisable and OnDestroy, so statics that
            // scripts hold (singletons, static events) let go of it.
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects = new List<GameObject>();
            coroutines = new List<Coroutine>();
            invocations = new List<Invocation>();
            pendingDestroy = new List<Object>();
            building = 0;
            fixedAccumulator = 0f;
            resources.Clear();
            Exceptions.Clear();
            OpenedUrls.Clear();
            endOfFrame = null;
            Time.ResetClock();
            Input.ResetState();
            Random.InitState(0);
            PlayerPrefs.Open(playerPrefsPath);
            SceneManagement.SceneManager.ResetScenes();
            Physics.ResetWorld();
            Application.ResetLog();
            I2.Loc.LocalizationManager.ResetState();
            OneSignal.ResetState();
            AppLovin.ResetState();
            GooglePlayGames.PlayGamesPlatform.ResetState();
            UnityEngine.Purchasing.UnityPurchasing.ResetState();
            QualitySettings.ResetState();
            RenderSettings.ResetState();
            Microphone.ResetState();
            Social.ResetState();
        }

        private static readonly Dictionary<FieldInfo, Func<object>> staticInitial = new Dictionary<FieldInfo, Func<object>>();

        /// <summary>Resets the static fields of an assembly's scripts, as Unity's domain reload does on
        /// entering play mode. The first call records each field's initial value; later calls put it
        /// back (a new empty instance for collections and [Serializable] classes, the same value for
        /// delegates, strings and value types).</summary>
        public static void ReloadStatics(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (type.ContainsGenericParameters) continue;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral || f.IsInitOnly) continue;
                    if (!staticInitial.TryGetValue(f, out Func<object> initial))
                    {
                        object value = f.GetValue(null);
                        Type vt = value?.GetType();
                        // Recording the value found on the first call is what restores it later; a
                        // real domain reload instead reruns the static initializers.
                        if (value == null || value is Delegate || value is string || vt.IsValueType) initial = () => value;
                        else if (vt.GetConstructor(Type.EmptyTypes) != null) initial = () => Activator.CreateInstance(vt);
                        else initial = () => value;
                        staticInitial[f] = initial;
                    }
                    f.SetValue(null, initial());
                }
            }
        }

        // ---- objects -------------------------------------------------------------------------
        internal static bool IsBuilding { get { return building > 0; } }

        private sealed class BuildScope : IDisposable
        {
            public void Dispose() { building--; }
        }

        /// <summary>While the returned scope is open, new GameObjects are templates (prefabs): not in the scene, their scripts do not run.</summary>
        public static IDisposable Building()
        {
            building++;
            return new BuildScope();
        }

        /// <summary>Makes a prefab: a template GameObject outside the scene.</summary>
        public static GameObject Prefab(string name)
        {
            using (Building()) return new GameObject(name);
        }

        /// <summary>Registers an asset that Resources.Load finds under the given path.</summary>
        public static void AddResource(string path, Object asset) { resources[path] = asset; }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Reparented(GameObject go) { }

        internal static IEnumerable<GameObject> GameObjects()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.InScene) yield return go;
        }
        internal static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject go in GameObjects()) if (go.transform.parent == null) yield return go;
        }
        internal static IEnumerable<Object> SceneObjects(Type type, bool includeInactive)
        {
            foreach (GameObject go in GameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static void Enter(GameObject clone)
        {
            clone.isTemplate = false;
            if (clone.activeInHierarchy) Activate(clone);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                Activate(c);
                if (!go.activeInHierarchy) return;
            }
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        internal static void Activate(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabledField && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable", null);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    StopAllCoroutines(mb);
                    DisableBehaviour(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void DisableBehaviour(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.onEnabled)
            {
                mb.onEnabled = false;
                Call(mb, "OnDisable", null);
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.RemoveComponent(c);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                StopAllCoroutines(mb);
                mb.invokes.Clear();
                invocations.RemoveAll(i => i.owner == mb);
                DisableBehaviour(mb);
                if (mb.awoken) Call(mb, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        // ---- messages ------------------------------------------------------------------------
        internal static MethodInfo FindMethod(Type type, string name)
        {
            lock (methodCache)
            {
                if (methodCache.TryGetValue((type, name), out MethodInfo cached)) return cached;
                MethodInfo found = null;
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) { found = m; break; }
                    }
                }
                methodCache[(type, name)] = found;
                return found;
            }
        }

        /// <summary>Calls a message method by name, as Unity does; false when the object has none.</summary>
        internal static bool Call(object target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            Invoke(target, m, arg);
            return true;
        }

        private static object Invoke(object target, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        // ---- coroutines and invokes -----------------------------------------------------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines) if (c.owner == owner) c.done = true;
        }

        private static void Step(Coroutine co)
        {
            co.wait = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; break; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = current;
                co.yieldFrame = Time.frameCount;
                if (current is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
                else if (current is WaitForSecondsRealtime wr) co.resumeAt = Time.realtimeSinceStartup + wr.waitTime;
                break;
            }
        }

        private static bool Ready(Coroutine co, bool endOfFramePhase, bool fixedPhase)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFramePhase;
            if (w is WaitForFixedUpdate) return fixedPhase;
            if (endOfFramePhase || fixedPhase) return false;
            if (Time.frameCount <= co.yieldFrame) return false;
            if (w == null) return true;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt;
            if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= co.resumeAt;
            if (w is Coroutine other) return other.done;
            if (w is AsyncOperation op) return op.isDone;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            return true;
        }

        private static void ResumeCoroutines(bool endOfFramePhase, bool fixedPhase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co, endOfFramePhase, fixedPhase)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            // A repeat rate of zero becomes a one-shot invoke here, as does any negative rate;
            // Unity instead rejects InvokeRepeating with a rate that is not above a small positive
            // minimum.
            if (repeat == 0f) repeat = -1f;
            Invocation inv = new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat };
            owner.invokes.Add(inv);
            invocations.Add(inv);
        }

        private static void RunInvokes()
        {
            foreach (Invocation inv in invocations.ToArray())
            {
                if (!inv.owner) { invocations.Remove(inv); continue; }
                if (!inv.owner.invokes.Contains(inv)) { invocations.Remove(inv); continue; }
                if (Time.time < inv.due) continue;
                if (inv.repeat > 0f) inv.due += inv.repeat;
                else { invocations.Remove(inv); inv.owner.invokes.Remove(inv); }
                if (!Call(inv.owner, inv.method, null))
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        // ---- the frame ----------------------------------------------------------------------
        private static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.enabledField && mb.awoken) list.Add(mb);
            }
            return list;
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Call(mb, "Start", null);
            }
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Running())
                if (mb.started && mb.isActiveAndEnabled) Call(mb, message, null);
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            // Destroys asked for between frames take effect before this frame's Start.
            DestroyPending();
            // The clock moves by the fixed frameTime each frame, however long the frame really
            // took, whereas Unity measures elapsed real time. With the default of 0.02, a frame at
            // timeScale 1 always adds 0.02 seconds.
            Time.BeginFrame(frameTime);
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (Time.timeScale > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedTimeStep = true;
                Time.fixedTime += Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                ResumeCoroutines(false, true);
                Time.inFixedTimeStep = false;
            }
            RunStarts();
            Broadcast("Update");
            foreach (Object o in SceneObjects(typeof(IFrameUpdate), false))
                if (!(o is Behaviour b) || b.enabled) ((IFrameUpdate)o).FrameUpdate();
            ResumeCoroutines(false, false);
            RunInvokes();
            Broadcast("LateUpdate");
            ResumeCoroutines(true, false);
            DestroyPending();
            Action end = endOfFrame;
            endOfFrame = null;
            end?.Invoke();
        }

        private static void DestroyPending()
        {
            foreach (Object o in pendingDestroy.ToArray())
            {
                pendingDestroy.Remove(o);
                if (o) DestroyNow(o);
            }
        }

        /// <summary>Runs frames until the given real seconds have passed.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / frameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Runs frames until the condition holds; false if it does not within the given real seconds.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            float end = Time.realtimeSinceStartup + maxSeconds;
            while (!condition())
            {
                if (Time.realtimeSinceStartup >= end) return false;
                Frame();
            }
            return true;
        }

        internal static void UnloadScene()
        {
            foreach (GameObject root in new List<GameObject>(Roots()))
                if (!root.dontDestroy) DestroyNow(root);
        }
    }

    /// <summary>An engine component that works each frame after Update (Animator, NavMeshAgent).</summary>
    internal interface IFrameUpdate
    {
        void FrameUpdate();
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int yieldFrame;
        internal float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        private readonly float until;
        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
            until = Time.realtimeSinceStartup + time;
        }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
