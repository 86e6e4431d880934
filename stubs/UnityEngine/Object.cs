// Stand-in for the Unity 4 engine (UnityEngine.dll): objects, game objects, components and the
// message system. Unity itself cannot be had here; this is a plain replacement with only what the
// game's scripts, the plug-in stand-ins and the game's start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        string nameValue = "";
        public virtual string name { get { return nameValue; } set { nameValue = value; } }

        public int GetInstanceID() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }

        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, t => { t.position = position; t.rotation = rotation; });
        }

        public static T[] FindObjectsOfType<T>() where T : Component { return World.Live<T>().ToArray(); }

        /// <summary>Takes effect at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj) { if (!IsNull(obj)) World.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool dontDestroyOnLoad;
        bool activeSelfValue = true;
        /// <summary>
        /// Any string is accepted as a tag here, and looking up or comparing an undefined tag just
        /// finds no match; Unity rejects tags not defined in its tag manager with an error.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            inScene = !World.buildingPrefab;
            transform = new Transform();
            Attach(transform);
            if (inScene) World.objects.Add(this);
        }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfValue) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            // Switching an object off only clears the flag; Unity also sends OnDisable to the
            // object's enabled scripts.
            activeSelfValue = value;
            if (value && activeInHierarchy) World.AwakeHierarchy(this);
        }

        internal void SetActiveSilently(bool value) { activeSelfValue = value; }

        public bool CompareTag(string t) { return tag == t; }

        internal void Attach(Component c)
        {
            c.gameObjectValue = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type t = World.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: no component class named " + className); return null; }
            return AddComponent(t);
        }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (inScene && activeInHierarchy) World.Awake(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() where T : Component
        {
            return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, Messages.NoArg, options); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, Messages.NoArg, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var go in Descendants(this).ToList())
                if (go.activeInHierarchy) received |= Messages.Send(go, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        internal static IEnumerable<GameObject> Descendants(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToList())
                foreach (var go in Descendants(child.gameObject)) yield return go;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return World.objects.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return World.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
        }
        public static GameObject Find(string name)
        {
            // Only the whole name is matched; Unity also accepts a path through the hierarchy with
            // slashes.
            return World.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectValue;
        public GameObject gameObject { get { return gameObjectValue; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObjectValue.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public bool CompareTag(string t) { return gameObject.tag == t; }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Animation animation { get { return gameObject.animation; } }
        public NetworkView networkView { get { return gameObject.networkView; } }
        public GUITexture guiTexture { get { return gameObject.guiTexture; } }
        public GUIText guiText { get { return gameObject.guiText; } }
        public Collider collider { get { return gameObject.collider; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Camera camera { get { return gameObject.camera; } }

        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing this calls nothing; in Unity, toggling a script's enabled flag sends it
        /// OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly Dictionary<string, Action> bound = new Dictionary<string, Action>();
    }

    /// <summary>Finds and calls the methods that SendMessage, animation events and RPCs name.</summary>
    static class Messages
    {
        internal static readonly object NoArg = new object();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        internal static MethodInfo[] Methods(Type type, string name)
        {
            if (!cache.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(Flags | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
                cache[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Calls the method on every script of the object; false when none has it.</summary>
        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (var c in go.components.ToList())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Pick(Methods(c.GetType(), name), value);
                if (m == null) continue;
                received = true;
                Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            return received;
        }

        static MethodInfo Pick(MethodInfo[] methods, object value)
        {
            if (value != NoArg)
            {
                foreach (var m in methods)
                {
                    var ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
                }
            }
            foreach (var m in methods)
                if (m.GetParameters().Length == 0) return m;
            return null;
        }

        /// <summary>An animation event: the parameter handed on is chosen by the method's type.</summary>
        internal static void Fire(GameObject go, AnimationEvent e)
        {
            Host.Show(go.name + " clip event " + e.functionName + " " + e.intParameter);
            // A clip event with no matching method is skipped silently; Unity logs that the
            // AnimationEvent has no receiver.
            foreach (var c in go.components.ToList())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                foreach (var m in Methods(c.GetType(), e.functionName))
                {
                    var ps = m.GetParameters();
                    object[] args = null;
                    if (ps.Length == 1)
                    {
                        Type t = ps[0].ParameterType;
                        object v = t == typeof(int) ? e.intParameter : t == typeof(float) ? e.floatParameter : t == typeof(string) ? e.stringParameter : (object)e;
                        args = new[] { v };
                    }
                    Invoke(c, m, args);
                    break;
                }
            }
        }

        internal static void Invoke(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }
    }
}
