// 替身：Unity 的播放循环（每帧由宿主调用一次）、消息、协程、克隆与序列化字段的填充
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly List<Object> s_destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static bool s_buildingTemplate, s_composing;
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>游戏脚本抛出的异常（Unity 只记日志继续运行；测试据此判定）</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static void Reset()
        {
            foreach (GameObject go in s_roots.ToList()) DestroyNow(go);
            s_roots.Clear(); s_destroyQueue.Clear(); s_coroutines.Clear(); Exceptions.Clear();
            Input.EndFrame();
            Time.frameCount = 0; Time.time = 0; Time.timeScale = 1;
            Physics2D.s_contacts.Clear();
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject root in s_roots.ToList())
                foreach (GameObject go in Walk(root))
                    yield return go;
        }
        static IEnumerable<GameObject> Walk(GameObject go)
        {
            if (!go.activeInHierarchy) yield break;
            yield return go;
            foreach (Transform c in go.transform.m_children.ToList())
                foreach (GameObject g in Walk(c.gameObject))
                    yield return g;
        }
        static List<MonoBehaviour> Behaviours()
        {
            return LiveObjects().SelectMany(g => g.m_components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }
        static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        /// <summary>一帧：Start、FixedUpdate、物理、Update、协程、LateUpdate、帧末销毁与切换场景</summary>
        public static void Step()
        {
            Time.frameCount++;
            // Each step lasts the fixed timestep times timeScale and runs FixedUpdate exactly
            // once, e.g. a fixedDeltaTime of 0.02 at timeScale 0.5 gives 0.01 per frame; Unity
            // uses the measured frame time and may run FixedUpdate zero or several times per
            // frame.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.m_started && Runs(b)) { b.m_started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) Send(b, "FixedUpdate");
            Physics2D.Simulate(Time.deltaTime);
            foreach (MonoBehaviour b in Behaviours()) if (Runs(b) && b.m_started) Send(b, "Update");
            foreach (Coroutine c in s_coroutines.ToList()) Advance(c);
            s_coroutines.RemoveAll(c => c.m_done);
            foreach (MonoBehaviour b in Behaviours()) if (Runs(b) && b.m_started) Send(b, "LateUpdate");
            Input.EndFrame();
            EndOfFrame();
        }
        public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }

        /// <summary>有协程在等网络请求</summary>
        public static bool waitingForNetwork { get { return s_coroutines.Any(c => !c.m_done && c.m_waiting is AsyncOperation); } }

        static void EndOfFrame()
        {
            DestroyQueued();
            SceneManagement.SceneManager.ProcessPending();
            DestroyQueued();
        }
        static void DestroyQueued()
        {
            while (s_destroyQueue.Count > 0)
            {
                List<Object> queue = s_destroyQueue.ToList();
                s_destroyQueue.Clear();
                foreach (Object o in queue) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.m_destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Disable(go);
                foreach (Transform c in go.transform.m_children.ToList()) DestroyNow(c.gameObject);
                foreach (Component c in go.m_components) { if (c is MonoBehaviour mb && mb.m_awoken) Send(mb, "OnDestroy"); c.m_destroyed = true; }
                if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
                s_roots.Remove(go);
                go.m_destroyed = true;
            }
            else if (o is Component c && !(c is Transform))
            {
                // Only OnDisable is sent when a single behaviour is destroyed; Unity also sends
                // OnDestroy to a destroyed behaviour that has been awoken.
                if (c is MonoBehaviour mb && mb.enabled && c.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                c.gameObject.m_components.Remove(c);
                c.m_destroyed = true;
            }
            else o.m_destroyed = true;
        }

        // ---------------- 消息 ----------------
        internal static object Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), message, args.Length);
            if (m == null) return null;
            try
            {
                object r = m.Invoke(b, args);
                if (r is IEnumerator e) b.StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); return null; }
        }
        internal static void Report(Exception ex)
        {
            Exceptions.Add(ex);
            Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
        }
        static MethodInfo FindMethod(Type t, string name, int argc)
        {
            if (s_methods.TryGetValue((t, name + argc), out MethodInfo m)) return m;
            for (Type k = t; k != null && m == null && k != typeof(MonoBehaviour); k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            return s_methods[(t, name + argc)] = m;
        }

        internal static void Awaken(GameObject go)
        {
            foreach (GameObject g in Walk(go).ToList())
                foreach (Component c in g.m_components.ToList())
                    Awaken(c);
        }
        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || !c.gameObject.activeInHierarchy || s_composing) return;
            if (!mb.m_awoken) { mb.m_awoken = true; Send(mb, "Awake"); }
            if (mb && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }
        internal static void Disable(GameObject go)
        {
            foreach (GameObject g in new[] { go }.Concat(go.transform.m_children.SelectMany(ch => Walk(ch.gameObject))).ToList())
                foreach (MonoBehaviour mb in g.m_components.OfType<MonoBehaviour>().ToList())
                    if (mb.enabled && mb.m_awoken) Send(mb, "OnDisable");
        }

        // ---------------- 协程 ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { m_owner = owner };
            c.m_stack.Push(routine);
            Run(c);
            if (!c.m_done) s_coroutines.Add(c);
            return c;
        }
        static void Advance(Coroutine c)
        {
            if (c.m_done || c.m_frame == Time.frameCount) return;
            if (!c.m_owner || !c.m_owner.gameObject.activeInHierarchy) { c.m_done = true; return; }
            if (c.m_waiting is WaitForSeconds && Time.time < c.m_until) return;
            if (c.m_waiting is AsyncOperation op && !op.isDone) return;
            if (c.m_waiting is Coroutine other && !other.m_done) return;
            Run(c);
        }
        static void Run(Coroutine c)
        {
            c.m_waiting = null;
            c.m_frame = Time.frameCount;
            while (c.m_stack.Count > 0)
            {
                IEnumerator top = c.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Report(ex); c.m_done = true; return; }
                if (!more) { c.m_stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.m_stack.Push(nested); continue; }
                if (y is WaitForSeconds w) c.m_until = Time.time + w.m_seconds;
                // Any other yielded value, such as null, WaitForEndOfFrame or WaitForFixedUpdate,
                // resumes in the next frame's coroutine pass after Update; Unity resumes the last
                // two at the end of the frame and after FixedUpdate.
                c.m_waiting = y;
                return;
            }
            c.m_done = true;
        }

        // ---------------- 克隆 ----------------
        internal static T Clone<T>(T original) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return (T)original.CloneAsset();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, null, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map.ToList())
                if (kv.Value is Component comp) Remap(comp, kv.Key, map);
            if (copy.activeInHierarchy) Awaken(copy);
            return (T)map[original];
        }
        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false) { layer = src.layer, tag = src.tag };
            go.m_activeSelf = src.m_activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.m_localPosition = src.transform.m_localPosition;
            go.transform.localScale = src.transform.localScale;
            ((RectTransform)go.transform).sizeDelta = ((RectTransform)src.transform).sizeDelta;
            if (parent != null) { s_roots.Remove(go); go.transform.m_parent = parent; parent.m_children.Add(go.transform); }
            foreach (Component c in src.m_components)
            {
                if (c is Transform) continue;
                Component n = IsProject(c.GetType()) ? (Component)Activator.CreateInstance(c.GetType()) : (Component)c.CloneAsset();
                n.m_gameObject = go;
                n.m_destroyed = false;
                if (n is MonoBehaviour mb) { mb.m_awoken = false; mb.m_started = false; }
                go.m_components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.m_children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }
        static void Remap(Component copy, Object original, Dictionary<Object, Object> map)
        {
            bool project = IsProject(copy.GetType());
            foreach (FieldInfo f in Fields(copy.GetType(), !project))
            {
                object v = f.GetValue(original);
                f.SetValue(copy, MapValue(v, map));
            }
            if (!project) copy.OnCloned();
        }
        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Events.UnityEvent ev) return ev.CloneFor(ev.m_owner != null && map.TryGetValue(ev.m_owner, out Object owner) ? (GameObject)owner : ev.m_owner);
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(MapValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) n.Add(MapValue(e, map));
                return n;
            }
            // Any other value, including instances of plain serializable classes and collections
            // other than List, is shared by reference between original and clone, whereas Unity
            // deep-copies serializable class fields on Instantiate.
            return v;
        }

        internal static bool IsProject(Type t) { return t.Assembly != typeof(Host).Assembly; }
        internal static bool Serialized(FieldInfo f)
        {
            // The field type is not checked, so a Dictionary or a class without the Serializable
            // attribute is copied too; Unity skips such fields.
            return !f.IsStatic && !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null);
        }
        internal static IEnumerable<FieldInfo> Fields(Type t, bool all)
        {
            for (Type k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(Object); k = k.BaseType)
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (all || !IsProject(k) ? !f.IsInitOnly && !f.IsStatic : Serialized(f)) yield return f;
        }

        // ---------------- 组场景与填充 ----------------
        /// <summary>宿主组场景：build 期间不唤醒；之后填充未赋值的序列化字段，再 Awake/OnEnable</summary>
        public static void Compose(Action build)
        {
            int before = s_roots.Count;
            bool was = s_composing;
            s_composing = true;
            try { build(); }
            finally { s_composing = was; }
            if (was) return;
            List<GameObject> created = s_roots.Skip(before).ToList();
            foreach (GameObject root in created) Fill(root, null);
            foreach (GameObject root in created) if (root.activeInHierarchy) Awaken(root);
        }

        internal static void Fill(GameObject root, Dictionary<string, int> lengths, int depth = 0)
        {
            if (depth > 6) return;
            foreach (Transform child in root.transform.m_children.ToList()) Fill(child.gameObject, lengths, depth + 1);
            foreach (Component c in root.m_components.ToList())
            {
                if (!IsProject(c.GetType())) continue;
                foreach (FieldInfo f in Fields(c.GetType(), false))
                {
                    if (f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                    {
                        int n = Length(lengths, c, f);
                        Array a = Array.CreateInstance(ft.GetElementType(), n);
                        for (int i = 0; i < n; i++) a.SetValue(Make(ft.GetElementType(), root, f.Name + i, depth, lengths), i);
                        f.SetValue(c, a);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList l = (IList)Activator.CreateInstance(ft);
                        Type et = ft.GetGenericArguments()[0];
                        if (typeof(Object).IsAssignableFrom(et))
                            for (int i = 0, n = Length(lengths, c, f); i < n; i++) l.Add(Make(et, root, f.Name + i, depth, lengths));
                        f.SetValue(c, l);
                    }
                    else if (typeof(Object).IsAssignableFrom(ft)) f.SetValue(c, Make(ft, root, f.Name, depth, lengths));
                }
            }
        }
        static int Length(Dictionary<string, int> lengths, Component c, FieldInfo f)
        {
            return lengths != null && lengths.TryGetValue(c.GetType().Name + "." + f.Name, out int n) ? n : 0;
        }
        static Object Make(Type t, GameObject owner, string name, int depth, Dictionary<string, int> lengths)
        {
            if (t.IsAbstract) return null;
            bool isObject = t == typeof(GameObject), isComponent = typeof(Component).IsAssignableFrom(t);
            if (!isObject && !isComponent)
            {
                Object asset = (Object)Activator.CreateInstance(t);
                asset.name = name;
                return asset;
            }
            Transform existing = Find(owner.transform, name);
            GameObject go = existing != null ? existing.gameObject : null;
            if (go == null)
            {
                go = new GameObject(name, true);
                if (name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    go.m_template = owner.m_template;
                    go.transform.m_parent = owner.transform;
                    owner.transform.m_children.Add(go.transform);
                }
            }
            Object result = go;
            if (isComponent)
            {
                result = go.FindComponent(t);
                if (result == null) { bool was = s_composing; s_composing = true; result = go.AddComponent(t); s_composing = was; }
                Fill(go, lengths, depth + 1);
            }
            return result;
        }
        static Transform Find(Transform t, string name)
        {
            foreach (Transform c in t.m_children)
            {
                if (c.name == name) return c;
                Transform d = Find(c, name);
                if (d != null) return d;
            }
            return null;
        }
    }
}
