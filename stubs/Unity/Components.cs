// 替身：Unity 的渲染、动画、声音、相机、输入、时间、随机、日志与存档小件；它们只记住被告知的事
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public class Material : Object { public Color color = Color.white; }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Font : Object
    {
        /// <summary>
        /// The size argument is ignored and no OS font is loaded; only the name is kept.
        /// </summary>
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font { name = fontname }; }
    }
    public class TextAsset : Object { public string text; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingLayerID, sortingOrder;
        Material m_material;
        public Material material { get { return m_material ?? (m_material = new Material()); } set { m_material = value; } }
        internal override void OnCloned() { if (m_material != null) m_material = (Material)m_material.CloneAsset(); }
    }
    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class MeshRenderer : Renderer { }

    public class TextMesh : Component { public string text = ""; }
    public class Canvas : Behaviour { }

    public class Animator : Behaviour
    {
        public string lastTrigger;
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetTrigger(string name) { lastTrigger = name; }
        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Writable here and stays true until Stop, whereas in Unity it is read-only and turns
        /// false when the clip ends.
        /// </summary>
        public bool isPlaying;
        public AudioClip lastOneShot;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { lastOneShot = c; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Host.LiveObjects().Where(g => g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
        /// <summary>屏幕即世界坐标（替身的相机是平的）</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Returns the world x and y unchanged; Unity projects the point through the camera.
        /// </summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 world) { return world; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
        static readonly HashSet<int> s_buttons = new HashSet<int>();
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return s_buttons.Contains(button); }
        /// <summary>宿主：按下一帧</summary>
        public static void PressKey(KeyCode key) { s_keys.Add(key); }
        public static void PressMouse(int button) { s_buttons.Add(button); }
        internal static void EndFrame() { s_keys.Clear(); s_buttons.Clear(); }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1, fixedDeltaTime = 1 / 60f;
        public static int frameCount;
    }

    public static class Random
    {
        static System.Random s_random = new System.Random();
        public static void InitState(int seed) { s_random = new System.Random(seed); }
        public static int Range(int min, int max) { return min >= max ? min : s_random.Next(min, max); }
        /// <summary>
        /// Max is exclusive here, whereas Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "alie-save");
    }

    /// <summary>存在 persistentDataPath 下的一个 JSON 文件里</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string s_path;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null || s_path != FilePath)
                {
                    s_path = FilePath;
                    s_values = File.Exists(s_path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(s_path)) : new Dictionary<string, string>();
                }
                return s_values;
            }
        }
        /// <summary>
        /// Writes the file on every set; Unity keeps changes until Save or quit.
        /// </summary>
        static void Write(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(s_path, JsonSerializer.Serialize(s_values));
        }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Write(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
        public static void SetInt(string key, int value) { Write(key, value.ToString()); }
    }

    /// <summary>交给 System.Text.Json：公有字段与 [SerializeField] 字段</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UnityFields } }
        };
        static void UnityFields(JsonTypeInfo info)
        {
            // Dictionaries skip this modifier and are serialized, whereas Unity's JsonUtility
            // leaves them out.
            if (info.Kind != JsonTypeInfoKind.Object) return;
            info.Properties.Clear();
            foreach (FieldInfo f in Host.Fields(info.Type, false))
            {
                if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = o => f.GetValue(o);
                p.Set = (o, v) => f.SetValue(o, v);
                info.Properties.Add(p);
            }
        }
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), s_options); }
        public static object FromJson(string json, Type type)
        {
            try { return JsonSerializer.Deserialize(json, type, s_options); }
            catch (JsonException e) { throw new ArgumentException(e.Message); }
        }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
    }
}
