// 替身：UnityEngine.UI、SceneManagement、Networking、Audio 的所用部分
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
    }

    public class Text : Graphic
    {
        string m_text = "";
        public virtual string text { get { return m_text; } set { m_text = value ?? ""; } }
        public Font font = new Font { name = "Arial" };
        public int fontSize = 14;
        public FontStyle fontStyle;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which resizes the RectTransform to the sprite's
        /// native size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>值落在 0 与 maxValue 之间（设值时夹住）</summary>
    public class Slider : Selectable
    {
        float m_value;
        public float maxValue = 1;
        public float value { get { return m_value; } set { m_value = Math.Clamp(value, 0, maxValue); } }
    }

    public class VerticalLayoutGroup : MonoBehaviour { public float spacing; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>场景由宿主按名字与序号登记；切换在帧末：销毁非常驻对象，再由宿主组新场景</summary>
    public static class SceneManager
    {
        static readonly List<(string name, Action compose)> s_scenes = new List<(string, Action)>();
        static Scene s_active;
        static Scene? s_pending;

        public static void AddScene(string name, Action compose) { s_scenes.Add((name, compose)); }
        public static Scene GetActiveScene() { return s_active; }
        public static void LoadScene(string name)
        {
            int i = s_scenes.FindIndex(s => s.name == name);
            if (i < 0) throw new ArgumentException("Scene '" + name + "' is not registered");
            LoadScene(i);
        }
        public static void LoadScene(int index) { s_pending = new Scene { name = s_scenes[index].name, buildIndex = index }; }

        internal static void ProcessPending()
        {
            if (s_pending == null) return;
            s_active = s_pending.Value;
            s_pending = null;
            foreach (GameObject go in Host.s_roots.ToList())
                if (!go.m_persistent) Host.DestroyNow(go);
            Host.Compose(s_scenes[s_active.buildIndex].compose);
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler { public string text; }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest m_request;
        public override bool isDone { get { return m_request.isDone; } }
    }

    /// <summary>交给 HttpClient</summary>
    public class UnityWebRequest
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        Task<string> m_task;
        public string url;

        public static UnityWebRequest Get(string url) { return new UnityWebRequest { url = url }; }
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            m_task = Task.Run(async () =>
            {
                HttpResponseMessage r = await s_client.GetAsync(url);
                r.EnsureSuccessStatusCode();
                return await r.Content.ReadAsStringAsync();
            });
            return new UnityWebRequestAsyncOperation { m_request = this };
        }
        public bool isDone { get { return m_task != null && m_task.IsCompleted; } }
        public string error { get { return isDone && !m_task.IsCompletedSuccessfully ? (m_task.Exception?.InnerException?.Message ?? "cancelled") : null; } }
        public DownloadHandler downloadHandler { get { return new DownloadHandler { text = m_task != null && m_task.IsCompletedSuccessfully ? m_task.Result : null }; } }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        /// <summary>
        /// Stores any name and always returns true, unlike Unity, which returns false when the
        /// mixer exposes no parameter of that name.
        /// </summary>
        public bool SetFloat(string name, float value) { m_floats[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return m_floats.TryGetValue(name, out value); }
    }
}
