// Stand-in for the Unity engine's player loop: the host calls Frame 60 times a second. It runs
// Awake, OnEnable, Start and Update, steps coroutines, sends trigger messages, destroys objects
// and loads scenes at the end of the frame, and logs what the scripts throw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> destroyQueue = new List<Object>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static bool loading;

        /// <summary>Each scene's builder creates its objects in code.</summary>
        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        /// <summary>Loads a scene at once (the first one); scripts use SceneManager.LoadScene.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(root);
            SceneManager.active = new Scene(name);
            loading = true;
            try
            {
                if (scenes.TryGetValue(name, out Action build)) build();
                else Debug.LogError("Scene '" + name + "' couldn't be loaded");
            }
            finally
            {
                loading = false;
            }
            foreach (Behaviour b in behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList()) Wake(b);
        }

        /// <summary>Makes an object an asset, as a prefab is: out of the scene and never woken; Instantiate copies it.</summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Behaviour b in go.components.OfType<Behaviour>()) behaviours.Remove(b);
            foreach (Transform child in go.transform) Prefab(child.gameObject);
            return go;
        }

        /// <summary>Destroys every object, kept ones too, and forgets what was pending: a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject root in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(root);
            destroyQueue.Clear();
            coroutines.Clear();
            pendingScene = null;
        }

        /// <summary>Sends OnApplicationQuit to every behaviour, as Unity does before the player exits.</summary>
        public static void Quit()
        {
            foreach (Behaviour b in behaviours.ToList()) Send(b, "OnApplicationQuit");
        }

        public static void Frame()
        {
            // deltaTime is a fixed sixtieth of a second scaled by timeScale, whatever real time
            // passed between calls, where Unity measures how long the last frame took.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b.awoken && !b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, "Update");
            }
            StepCoroutines(false);
            // Trigger messages go out after Update and the first coroutine step, where in Unity
            // they come from the physics step, which runs before Update.
            Physics.SendTriggers();
            StepCoroutines(true);
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            coroutines.RemoveAll(c => c.done);
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (co.Ready(endOfFrame)) co.Step();
            }
        }

        /// <summary>Runs an action as the engine runs a script's code: an exception is logged and the frame goes on.</summary>
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
            }
        }

        /// <summary>Sends a message: the most derived method of that name in the class chain, private ones included.</summary>
        public static void Send(Component target, string name, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(Component); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                messages[(type, name)] = method;
            }
            if (method == null) return;
            Run(() =>
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            });
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        /// <summary>The behaviours of the object and its children that are active in the hierarchy.</summary>
        internal static void ForSubtree(GameObject go, Action<Behaviour> action)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) action(b);
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf) ForSubtree(child.gameObject, action);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
                return;
            }
            Component comp = (Component)obj;
            if (comp is Behaviour b)
            {
                if (b.awoken && b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
                if (b.awoken) Send(b, "OnDestroy");
                behaviours.Remove(b);
                coroutines.ForEach(c => { if (c.owner == b) c.done = true; });
            }
            comp.destroyed = true;
            if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
        }

        /// <summary>Deep-copies an object with its children and components; references inside the copied hierarchy point at the copies.</summary>
        internal static GameObject Copy(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject Clone(GameObject g)
            {
                GameObject c = (GameObject)g.CloneShallow();
                c.keep = false;
                c.components = new List<Component>();
                map[g] = c;
                foreach (Component comp in g.components)
                {
                    Component cc = (Component)comp.CloneShallow();
                    cc.gameObject = c;
                    if (cc is Behaviour b) b.awoken = b.started = false;
                    if (cc is Transform t) t.children = new List<Transform>();
                    c.components.Add(cc);
                    map[comp] = cc;
                }
                foreach (Transform child in g.transform) Clone(child.gameObject).transform.SetParent(c.transform, false);
                return c;
            }
            GameObject copy = Clone(source);
            copy.transform.SetParent(null, false);
            foreach (Component cc in map.Values.OfType<Component>()) Remap(cc, map);
            copy.transform.SetParent(parent, false);
            foreach (GameObject g in map.Values.OfType<GameObject>())
            {
                objects.Add(g);
                behaviours.AddRange(g.components.OfType<Behaviour>());
            }
            if (copy.activeInHierarchy && !loading) ForSubtree(copy, Wake);
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Transform)) continue;
                    // A UnityEvent field gets a fresh, empty event, so the copy starts with no
                    // listeners, where Unity's Instantiate keeps the persistent listeners set in
                    // the inspector.
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Events.UnityEventBase) f.SetValue(c, Activator.CreateInstance(v.GetType()));
                    else if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
                    {
                        Array na = (Array)arr.Clone();
                        for (int i = 0; i < na.Length; i++)
                        {
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) na.SetValue(m, i);
                        }
                        f.SetValue(c, na);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        IList nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(c, nl);
                    }
                }
            }
        }
    }
}
