// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and
// the behaviours' messages. No rendering; the host drives the frame loop through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string ownName;

        public virtual string name { get => ownName; set => ownName = value; }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        internal Object CloneShallow() => (Object)MemberwiseClone();

        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy && !g.destroyed)
                .SelectMany(g => g.components).OfType<T>().Where(o => !o.destroyed).ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            GameObject copy = Engine.Copy(source, parent);
            if (original is Component comp)
            {
                return (T)(Object)copy.components[source.components.IndexOf(comp)];
            }
            return (T)(Object)copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent(typeof(Transform));
        }

        /// <summary>A RectTransform among the types takes the Transform's place, as on a UI object.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active) return;
            if (!value && activeInHierarchy)
            {
                Engine.ForSubtree(this, b => { if (b.enabled && b.awoken) Engine.Send(b, "OnDisable"); });
                Engine.ForSubtree(this, b => (b as MonoBehaviour)?.StopAllCoroutines());
                active = false;
                return;
            }
            active = value;
            if (activeInHierarchy && !Engine.loading)
            {
                Engine.ForSubtree(this, Engine.Wake);
            }
        }

        /// <summary>
        /// A tag that is not defined simply compares unequal here, whereas Unity reports an error
        /// for it.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
            {
                foreach (Type r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (r != null && GetComponent(r) == null) AddComponent(r);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            // Unity's serializer gives every public event field of a new component an empty event.
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b)
            {
                Engine.behaviours.Add(b);
                if (activeInHierarchy && !Engine.loading) Engine.Wake(b);
            }
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] parts = name.TrimStart('/').Split('/', 2);
                return Engine.objects.Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy)
                    .Select(g => g.transform.Find(parts[1])).FirstOrDefault(t => t != null && t.gameObject.activeInHierarchy)?.gameObject;
            }
            return Engine.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();

    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            void Walk(Transform t)
            {
                if (!t.gameObject.activeInHierarchy) return;
                found.AddRange(t.gameObject.GetComponents<T>());
                foreach (Transform child in t) Walk(child);
            }
            Walk(transform);
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines.Where(c => c.owner == this)) co.done = true;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentT;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }
        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Vector3 position
        {
            // Only the parent's position and rotation are applied, and localScale is ignored.
            // Unity's world position also scales by the parents' scale.
            get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
            set => localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Transform GetChild(int index) => children[index];
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>
        /// The offset, turned by the world rotation, is added to localPosition. Unity's default
        /// Space.Self moves the world position by that offset, so the two differ under a rotated or
        /// scaled parent.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += rotation * translation;

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir);
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        /// <summary>Whether what the coroutine waits on lets it go on now.</summary>
        internal bool Ready(bool endOfFrame)
        {
            switch (waiting)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds w: return !endOfFrame && Time.time >= w.until;
                case WaitUntil u: return !endOfFrame && u.predicate();
                case Coroutine c: return !endOfFrame && c.done;
                default: return !endOfFrame;
            }
        }

        internal void Step()
        {
            waiting = null;
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (y is WaitForSeconds w) w.until = Time.time + w.seconds;
                waiting = y;
                return;
            }
            done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds, until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitUntil
    {
        internal Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        /// <summary>
        /// Only the one-type constructor exists here, so m_Type1 and m_Type2 are always null. Unity
        /// also offers two- and three-type forms.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }

    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped here, whereas Unity's attribute keeps it in its tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }
}
