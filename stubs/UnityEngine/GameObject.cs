// Stand-in for UnityEngine (engine): GameObject, Component, Behaviour and MonoBehaviour with Unity's
// lifecycle rules (Awake, OnEnable, Start, OnDisable, OnDestroy), Invoke, coroutines and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool dontDestroy;
        internal bool isTemplate;
        private string tagField = "Untagged";
        private Transform transformField;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // A GameObject made while Host.Building is open starts as a template outside the
            // scene, and its scripts do not run until it is entered into the scene; in Unity a new
            // GameObject always joins the active scene at once.
            isTemplate = Host.IsBuilding;
            transformField = new Transform();
            transformField.gameObjectField = this;
            this.components.Add(transformField);
            Host.Register(this);
        }

        public Transform transform { get { return transformField; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is kept as the tag here, unlike Unity, which throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get { return tagField; } set { tagField = value; } }
        /// <summary>
        /// Any int is stored here, unlike Unity, which logs an error and keeps the old layer for a
        /// value outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfField || !InScene) return false;
                Transform p = transformField.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        internal bool InScene { get { return !transformField.root.gameObject.isTemplate; } }

        public bool CompareTag(string tag) { return tagField == tag; }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfField = value;
            bool isActive = activeInHierarchy;
            if (!wasActive && isActive) Host.Activate(this);
            else if (wasActive && !isActive) Host.Deactivate(this);
        }

        internal void ReplaceTransform(Transform t)
        {
            components[components.IndexOf(transformField)] = t;
            transformField = t;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = AddComponentRaw(type);
            if (activeInHierarchy) Host.Activate(c);
            return c;
        }
        internal Component AddComponentRaw(Type type)
        {
            if (type == typeof(Transform)) return transformField;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type needed in req.types)
                    if (GetComponent(needed) == null) AddComponentRaw(needed);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectField = this;
            if (c is MonoBehaviour) Cloner.FillDefaults(c);
            if (c is RectTransform rt)
            {
                rt.CopyLocal(transformField);
                transformField.TransferTo(rt);
                ReplaceTransform(rt);
                return rt;
            }
            components.Add(c);
            return c;
        }
        internal void RemoveComponent(Component c) { components.Remove(c); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        private static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy && go.InScene) return;
            if (!includeInactive && !go.activeSelf) return;
            foreach (Component c in go.components) if (!c.destroyed && c is T t) list.Add(t);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transformField; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null && !found.Equals(null)) return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && Host.Call(mb, methodName, value)) received = true;
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject root in Host.Roots())
                {
                    if (root.name != parts[0] || !root.activeInHierarchy) continue;
                    Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Host.GameObjects()) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public partial class Component : Object
    {
        internal GameObject gameObjectField;
        public GameObject gameObject { get { return gameObjectField; } }
        public Transform transform { get { return gameObjectField.transform; } }
        public string tag { get { return gameObjectField.tag; } set { gameObjectField.tag = value; } }
        public override string name { get { return gameObjectField != null ? gameObjectField.name : base.name; } set { if (gameObjectField != null) gameObjectField.name = value; else base.name = value; } }

        public bool CompareTag(string tag) { return gameObjectField.CompareTag(tag); }
        public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObjectField.GetComponent(type); }
        public T GetComponentInChildren<T>() { return gameObjectField.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectField.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObjectField.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectField.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObjectField.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { gameObjectField.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObjectField.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (gameObjectField != null && gameObjectField.activeInHierarchy)
                {
                    if (value) Host.Activate(this);
                    else Host.DisableBehaviour(this);
                }
            }
        }
        public bool isActiveAndEnabled { get { return enabledField && gameObjectField != null && gameObjectField.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;
        internal readonly List<Host.Invocation> invokes = new List<Host.Invocation>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T o = (T)Activator.CreateInstance(typeof(T), true);
            Host.Call(o, "Awake", null);
            Host.Call(o, "OnEnable", null);
            return o;
        }
    }
}
