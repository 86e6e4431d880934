// Stand-in for the Unity 4 engine: the scene the objects live in and the frame loop that Unity runs
// (Start, Update, animation, LateUpdate, OnGUI, end-of-frame destroys and level loads), with
// Instantiate's cloning. The game's start drives it through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Frame is the only driver. StartPass awakes and starts enabled, unstarted behaviours in up to
    /// ten rounds, so ones created during a Start also start that frame. Each pass binds its method
    /// once per behaviour and caches it in bound. EndOfFrame then applies the destroys and level
    /// loads queued during the frame.
    /// </summary>
    static class World
    {
        internal static bool buildingPrefab;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(int level, bool additive)> levelQueue = new List<(int, bool)>();
        static readonly Action None = () => { };

        internal static void Clear()
        {
            foreach (var go in objects.ToList()) DestroyNow(go);
            objects.Clear();
            destroyQueue.Clear();
            levelQueue.Clear();
        }

        internal static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t;
                try { t = asm.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x)); }
                catch (ReflectionTypeLoadException) { continue; }
                if (t != null) return t;
            }
            return null;
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        internal static void AwakeHierarchy(GameObject root)
        {
            if (!root.inScene) return;
            foreach (var go in GameObject.Descendants(root).ToList())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToList()) Awake(c);
        }

        static void Call(MonoBehaviour mb, string method)
        {
            foreach (var m in Messages.Methods(mb.GetType(), method))
                if (m.GetParameters().Length == 0) { Messages.Invoke(mb, m, null); return; }
        }

        static Action Bind(MonoBehaviour mb, string method)
        {
            foreach (var m in Messages.Methods(mb.GetType(), method))
                if (m.GetParameters().Length == 0 && m.ReturnType == typeof(void))
                    return (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
            return None;
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                    if (c is T t && !c.destroyed) yield return t;
            }
        }

        /// <summary>Calls the method on every started, enabled behaviour of an active object; an
        /// exception is logged and the others still run, as in Unity.</summary>
        static void Pass(string method, Func<MonoBehaviour, bool> also = null)
        {
            foreach (var mb in Live<MonoBehaviour>())
            {
                if (!Ready(mb) || (also != null && !also(mb))) continue;
                if (!mb.bound.TryGetValue(method, out Action a)) mb.bound[method] = a = Bind(mb, method);
                if (a == None) continue;
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static void Frame()
        {
            StartPass();
            Physics.Step();
            Pass("Update");
            foreach (var a in Live<Animation>()) if (a.enabled) a.Advance(Time.deltaTime);
            // Unity calls OnAnimatorIK(int layerIndex) once for each animator layer with IK pass
            // on. Here Bind takes only parameterless void methods, so a behaviour declaring the
            // one-argument form is never called. A parameterless one is called once a frame
            // whenever its object has an enabled Animator.
            Pass("OnAnimatorIK", mb => mb.GetComponent<Animator>() is Animator an && an.enabled);
            Pass("LateUpdate");
            GUI.drawn.Clear();
            // Unity may call OnGUI several times a frame, once per GUI event; this stub calls it
            // once per frame, right after GUI.drawn is cleared.
            Pass("OnGUI");
            EndOfFrame();
        }

        static bool Ready(MonoBehaviour mb) { return mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy; }

        static void StartPass()
        {
            for (int round = 0; round < 10; round++)
            {
                var pending = Live<MonoBehaviour>().Where(mb => !mb.started && mb.enabled).ToList();
                if (pending.Count == 0) break;
                foreach (var mb in pending)
                {
                    if (mb.destroyed || mb.started || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                    Awake(mb);
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (var a in Live<Animation>()) a.StartIfAutomatic();
        }

        static void EndOfFrame()
        {
            var queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var o in queue)
            {
                if (o is GameObject go) DestroyNow(go);
                else if (o is Component c && !c.destroyed) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            var levels = levelQueue.ToList();
            levelQueue.Clear();
            foreach (var (level, additive) in levels)
            {
                if (!additive)
                    foreach (var go in objects.ToList())
                        if (go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
                if (Host.Scenes.TryGetValue(level, out var build)) build();
                else Debug.LogError("Level " + level + " couldn't be loaded because it is not in the game's scene registry");
            }
        }

        internal static void DestroyNow(GameObject root)
        {
            if (root.destroyed) return;
            root.transform.parent?.children.Remove(root.transform);
            foreach (var go in GameObject.Descendants(root).ToList())
            {
                Messages.Send(go, "OnDestroy", Messages.NoArg);
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
                objects.Remove(go);
            }
        }
    }

    /// <summary>Instantiate: clones a hierarchy, copying the fields Unity would serialize and
    /// pointing references inside the clone at the cloned objects.</summary>
    static class Cloner
    {
        internal static Object Instantiate(Object original, Action<Transform> place)
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            if (source == null) { Debug.LogError("Instantiate: nothing to clone"); return null; }
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = World.buildingPrefab;
            World.buildingPrefab = false;
            GameObject clone = CloneTree(source, map);
            World.buildingPrefab = wasBuilding;
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            clone.name = source.name + "(Clone)";
            place?.Invoke(clone.transform);
            World.AwakeHierarchy(clone);
            return original is Component ? map[original] : clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.SetActiveSilently(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.SetParentLocal(go.transform);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Component).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Copy(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), map), i);
                    return arr;
                // Unity's serializer does not copy Dictionary fields, so a Unity clone keeps only
                // what its own construction set; this stub copies every entry into a new
                // dictionary of the same type.
                case IDictionary d:
                    var dict = (IDictionary)Activator.CreateInstance(d.GetType());
                    foreach (DictionaryEntry e in d) dict[e.Key] = Copy(e.Value, map);
                    return dict;
                case IList l when value.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (var item in l) list.Add(Copy(item, map));
                    return list;
                default: return value;
            }
        }
    }
}
