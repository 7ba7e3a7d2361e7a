// Engine stand-in (Unity): logging, prefs, input, application and screen settings, rendering,
// animation and audio components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + (message?.ToString() ?? "Null"));
        public static void LogError(object message) => Console.WriteLine("Error: " + (message?.ToString() ?? "Null"));
    }

    // Kept in memory; the host loads them from a file at its start and saves them there at its end.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static void Load(string path)
        {
            if (!File.Exists(path)) return;
            // Any number is read back as an int, so this stub keeps only int and string prefs,
            // while Unity also stores floats.
            foreach (var (key, v) in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                prefs[key] = v.ValueKind == JsonValueKind.Number ? v.GetInt32() : v.GetString();
        }

        public static void Save(string path) => File.WriteAllText(path, JsonSerializer.Serialize(prefs));
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) => prefs.Remove(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public enum KeyCode { None = 0, Escape = 27 }

    // Fed by the host: a key pressed with PressKey is down during the next frame only.
    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static void PressKey(KeyCode key) => pressed.Add(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Mouse and touch input never arrive in this stub: this is always false and touchCount is
        /// always 0, unlike Unity, which reports real presses and touches.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => false;
        public static int touchCount => 0;
        internal static void BeginFrame() { down = pressed; pressed = new HashSet<KeyCode>(); }
        internal static void EndFrame() => down.Clear();
        internal static void Clear() { pressed.Clear(); down.Clear(); }
    }

    public static class Application
    {
        internal static bool quitRequested;
        public static bool runInBackground { get; set; }
        public static void Quit() { quitRequested = true; Console.WriteLine("[Application.Quit]"); }
        /// <summary>
        /// The URL is only printed, whereas Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[Application.OpenURL] " + url);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1920 by 1080, unlike Unity, which reports the current window
        /// or display size, so WorldToScreenPoint always maps to that size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class QualitySettings
    {
        /// <summary>
        /// The empty body changes nothing, unlike Unity, which switches the active quality level.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { }
    }

    public static class RenderSettings
    {
        public static Color fogColor = Color.gray;
        public static float fogDensity = 0.01f;
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f);
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightShadows shadows;
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
            return new Vector3((v.x / (v.z * h * aspect) + 1) / 2 * Screen.width, (v.y / (v.z * h) + 1) / 2 * Screen.height, v.z);
        }
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }

    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }
    public class Sprite : Object { public Rect rect; }
    public class Material : Object { public Texture mainTexture; public Color color = Color.white; }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_Material;
        [NonSerialized] bool own;

        // As in Unity, the first use of .material gives this renderer its own copy.
        public Material material
        {
            get
            {
                if (!own) { m_Material = m_Material ? Instantiate(m_Material) : new Material(); own = true; }
                return m_Material;
            }
            set { m_Material = value; own = true; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        /// <summary>
        /// Positions are dropped here, whereas Unity stores them to draw the line.
        /// </summary>
        public void SetPositions(Vector3[] positions) { }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which starts emitting particles.
        /// </summary>
        public void Play() { }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }

    // Remembers its parameters; the state's normalized time grows by speed per second
    // from the last Play, trigger or change of a bool/int parameter (a transition).
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        float time;
        public float speed = 1f;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            time = float.IsInfinity(normalizedTime) ? 0 : normalizedTime;

        public void SetTrigger(string name) => time = 0;
        public void SetBool(string name, bool value) => Set(name, value);
        public void SetInteger(string name, int value) => Set(name, value);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { normalizedTime = time };

        void Set(string name, object value)
        {
            if (parameters.TryGetValue(name, out object old) && old.Equals(value)) return;
            parameters[name] = value;
            time = 0;
        }

        void OnEnable() => time = 0;
        void Update() => time += Time.deltaTime * speed;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;

        /// <summary>
        /// Nothing plays here, whereas Unity starts playing the assigned clip.
        /// </summary>
        public void Play() { }

        // As in Unity, a null clip is an error; a sound plays nowhere here.
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (!clip) Debug.LogError("PlayOneShot was called with a null AudioClip.");
        }
    }
}
