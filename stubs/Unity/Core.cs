// 替身：Unity 引擎的对象、层级与组件（不是 Unity，只让游戏代码能在这里运行）
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name = "";
        internal bool m_destroyed;
        static int s_nextId;
        internal int m_id = ++s_nextId;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static void Destroy(Object o) { if (o) Host.s_destroyQueue.Add(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            // The root of the hierarchy is marked persistent, so a child keeps its whole root
            // alive; Unity acts only on root objects and only warns for a child.
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return Host.Clone(original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored, because these transforms hold no rotation; Unity
            // applies it to the clone.
            T c = Host.Clone(original);
            GameObject go = c as GameObject ?? (c as Component)?.gameObject;
            if (go != null) go.transform.position = position;
            return c;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.LiveObjects().SelectMany(g => g.m_components).OfType<T>().ToArray();
        }
        internal virtual Object CloneAsset()
        {
            Object o = (Object)MemberwiseClone();
            o.m_id = ++s_nextId;
            return o;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true, m_template, m_persistent;
        readonly Transform m_transform;
        public int layer;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
        /// defined is assigned.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) : this(name, Host.s_buildingTemplate) { }
        internal GameObject(string name, bool template)
        {
            this.name = name;
            m_template = template;
            // Every object gets a RectTransform here, where Unity gives a plain Transform to a
            // newly constructed GameObject.
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!template) Host.s_roots.Add(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get { return m_activeSelf && !m_template && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (!was && activeInHierarchy) Host.Awaken(this);
            else if (was && !activeInHierarchy) Host.Disable(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            if (type == typeof(UI.Button) && GetComponent<UI.Image>() == null) AddComponent(typeof(UI.Image));
            Component c = (Component)Activator.CreateInstance(type);
            c.m_gameObject = this;
            m_components.Add(c);
            if (activeInHierarchy && !Host.s_composing) Host.Awaken(c);
            return c;
        }

        public T GetComponent<T>() { return m_components.OfType<T>().FirstOrDefault(); }
        internal Component FindComponent(Type t) { return m_components.FirstOrDefault(t.IsInstanceOfType); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!go.m_activeSelf && !includeInactive) return;
            found.AddRange(go.m_components.OfType<T>());
            foreach (Transform c in go.transform.m_children) Collect(c.gameObject, found, includeInactive);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public bool CompareTag(string t) { return m_gameObject.tag == t; }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy)
                    Host.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started;
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs here; Unity also calls Awake and OnEnable on a
        /// ScriptableObject it creates.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return Activator.CreateInstance<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_localPosition;
        Vector3 m_localScale = Vector3.one;
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }
        /// <summary>
        /// Position and scale compose without rotation, so a parent's rotation never moves its
        /// children, unlike Unity.
        /// </summary>
        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, m_localPosition); }
            set
            {
                if (m_parent == null) { m_localPosition = value; return; }
                Vector3 s = m_parent.lossyScale, d = value - m_parent.position;
                m_localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
        public Transform parent { get { return m_parent; } set { SetParent(value); } }
        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int i) { return m_children[i]; }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (m_parent != null) m_parent.m_children.Remove(this);
            else Host.s_roots.Remove(gameObject);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            else if (!gameObject.m_template) Host.s_roots.Add(gameObject);
            if (worldPositionStays) position = world;
            if (!was && gameObject.activeInHierarchy) Host.Awaken(gameObject);
            else if (was && !gameObject.activeInHierarchy) Host.Disable(gameObject);
        }
        public void SetAsLastSibling()
        {
            if (m_parent == null) return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Add(this);
        }
        public IEnumerator GetEnumerator() { return m_children.ToList().GetEnumerator(); }
        /// <summary>物体的路径；同名的兄弟（同一布局做出的单元格）按次序加 [1]、[2]…</summary>
        public string path
        {
            get
            {
                if (m_parent == null) return name;
                List<Transform> same = m_parent.m_children.Where(c => c.name == name).ToList();
                return m_parent.path + "/" + name + (same.Count > 1 ? "[" + (same.IndexOf(this) + 1) + "]" : "");
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// This is the same as localPosition here; Unity measures it from the anchor reference
        /// point, which depends on the anchors and pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        /// <summary>
        /// The rect always starts at 0,0, while Unity's starts at minus the pivot times the size,
        /// e.g. -50,-50 for 100 by 100 with a centred pivot.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_waiting;
        internal float m_until;
        internal bool m_done;
        internal int m_frame;
    }

    public class WaitForSeconds
    {
        internal float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public class AsyncOperation
    {
        /// <summary>
        /// The base operation always reports done; Unity's reports whether the load or request has
        /// finished.
        /// </summary>
        public virtual bool isDone { get { return true; } }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>代码加的监听，加上布局里接好的调用（"类型.方法"：从所在物体往上找到该组件；随克隆带走）</summary>
    public class UnityEvent
    {
        readonly List<UnityAction> m_calls = new List<UnityAction>();
        internal List<string> m_persistent = new List<string>();
        internal GameObject m_owner;
        public void AddListener(UnityAction call) { m_calls.Add(call); }
        public void RemoveAllListeners() { m_calls.Clear(); }
        public void Invoke()
        {
            foreach (string call in m_persistent) CallPersistent(call);
            foreach (UnityAction a in m_calls.ToList()) a();
        }
        void CallPersistent(string call)
        {
            string[] tm = call.Split('.');
            Component c = null;
            // Persistent calls are found by type name from the owner up through its parents,
            // whereas Unity stores a reference to one target object.
            for (Transform t = m_owner.transform; t != null && c == null; t = t.parent)
                c = t.gameObject.m_components.FirstOrDefault(x => x.GetType().Name == tm[0]);
            if (c == null) { Debug.LogError("no " + tm[0] + " above " + m_owner.transform.path); return; }
            Call(c, tm[1], new string[0]);
        }
        /// <summary>调用组件的公有方法：参数从字符串转换，没给的取默认值；方法里的异常交给 Host.Report</summary>
        internal static void Call(Component c, string method, string[] args)
        {
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Count(p => !p.IsOptional) <= args.Length)
                ?? throw new ArgumentException("no method " + c.GetType().Name + "." + method);
            object[] values = m.GetParameters().Select((p, i) => i < args.Length ? Parse(p.ParameterType, args[i]) : p.DefaultValue).ToArray();
            try { m.Invoke(c, values); }
            catch (TargetInvocationException e) { Host.Report(e.InnerException); }
        }
        static object Parse(Type t, string s)
        {
            if (t.IsEnum) return Enum.Parse(t, s, true);
            return Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
        }
        internal UnityEvent CloneFor(GameObject owner)
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
            copy.m_persistent = m_persistent;
            copy.m_owner = owner;
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The body is empty, so no input is routed or raycast, unlike Unity's EventSystem, which
    /// drives input modules every frame.
    /// </summary>
    public class EventSystem : Behaviour { }
}
