// Stand-in for the engine services that the game calls (UnityEngine): screen, application, prefs,
// log, camera, text and audio components, textures, resources, OnGUI, the Java bridge, analytics
// and social services. The device and the services are not rebuilt: each call is held as data or
// recorded for the host (see Host).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        AutoRotation
    }

    public enum SystemLanguage
    {
        Chinese,
        ChineseSimplified,
        ChineseTraditional,
        English,
        French,
        German,
        Russian,
        Spanish,
        Unknown
    }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static void OpenURL(string url) { Host.Record("url", url); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return _ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { _ints[key] = value; }
        public static void DeleteAll() { _ints.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR " + message); }
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            public static void LoadScene(int sceneBuildIndex) { Host.LoadScene(sceneBuildIndex); }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public Color backgroundColor;

        public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }

        /// <summary>Viewport (0..1) to world units for an orthographic camera.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.localPosition;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(centre.x + (position.x * 2f - 1f) * orthographicSize * aspect,
                centre.y + (position.y * 2f - 1f) * orthographicSize, position.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Plays nothing: what is played, and at which volume, is recorded.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool loop;
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip) { Host.Record("sound", clip.name + " at volume " + volume); }
        public void Play() { Host.Record("sound", clip.name + (loop ? " looped" : "") + " at volume " + volume); }
        public void Stop() { Host.Record("sound", "stopped " + (clip != null ? clip.name : "")); }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public enum TextureFormat
    {
        RGB24,
        RGBA32
    }

    /// <summary>No pixels are kept, only the size.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class Font : Object { }

    public static class Resources
    {
        /// <summary>No assets ship with the scripts: every load finds none.</summary>
        public static Object Load(string path, Type type) { return null; }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public Font font;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            font = other.font;
            normal.textColor = other.normal.textColor;
            hover.textColor = other.hover.textColor;
        }
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    /// <summary>Draws nothing: a button reports a press when the host presses its label.</summary>
    public static class GUI
    {
        internal static string pressed;
        internal static bool found;

        public static GUISkin skin { get; } = new GUISkin();

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            bool hit = pressed != null && text == pressed;
            found |= hit;
            return hit;
        }
    }

    /// <summary>The Java side is the device: calls are recorded.</summary>
    public class AndroidJavaObject
    {
        readonly string _name;

        public AndroidJavaObject(string name) { _name = name; }

        public T GetStatic<T>(string fieldName)
        {
            Host.Record("java", _name + "." + fieldName);
            return (T)(object)new AndroidJavaObject(fieldName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Host.Record("java", _name + "." + methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
        }

        public override string ToString() { return _name; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>The leaderboard service: scores and the board's UI are recorded.</summary>
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Host.Record("score", score + " to " + board);
            callback(true);
        }

        public static void ShowLeaderboardUI() { Host.Record("leaderboard", "shown"); }
    }

    namespace Analytics
    {
        /// <summary>The analytics service: events are recorded.</summary>
        public static class Analytics
        {
            public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
            {
                Host.Record("analytics", customEventName);
            }
        }
    }

    namespace UI
    {
        /// <summary>Only so that the namespace exists for a using; the game uses none of it.</summary>
        internal static class Placeholder { }
    }
}
