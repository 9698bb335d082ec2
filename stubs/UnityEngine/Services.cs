// Stand-in for Unity's services: Time, Input, Screen, PlayerPrefs (in memory), JsonUtility, Debug, Application,
// scene loading, the inspector attributes, and the Analytics and RemoteSettings services, which are not here.
// The calls marked "stand-in's own" exist only for the start in example/, which plays Unity's host part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time, timeScale = 1, fixedDeltaTime = 0.02f;
        public static int frameCount;
        internal static float fixedAccumulator;

        /// <summary>Stand-in's own: runs one frame of the given seconds.</summary>
        public static void Advance(float seconds) { Engine.Frame(seconds); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { None, Space, R }

    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static bool pressed, wasPressed;
        public static Vector3 mousePosition;
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressed && !wasPressed; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !pressed && wasPressed; }
        /// <summary>
        /// Always false in this stub, so no key press is ever seen; Unity reports whether the key
        /// went down during this frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return false; }

        /// <summary>Stand-in's own: the touches of the next frame (they last that one frame).</summary>
        public static void SetTouches(params Touch[] frameTouches) { touches = frameTouches; }

        /// <summary>Stand-in's own: the mouse position and whether its left button is held.</summary>
        public static void SetMouse(Vector3 position, bool held) { mousePosition = position; pressed = held; }

        internal static void NextFrame() { touches = new Touch[0]; wasPressed = pressed; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, unlike Unity, which gives the current size of the screen or
        /// window.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Does nothing in this stub: values live only in memory and are lost when the process
        /// ends, while Unity writes them to persistent storage.
        /// </summary>
        public static void Save() { }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Uses System.Text.Json with fields included, so public properties are written too and
        /// private fields marked SerializeField are not, unlike Unity's JsonUtility, which writes
        /// public and SerializeField fields only.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json)
        {
            if (typeof(T).IsPrimitive || typeof(T) == typeof(string))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + typeof(T).Name + ".'");
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static event Action quitting;
        public static bool isQuitting { get; private set; }
        public static string identifier { get { return "com.DefaultCompany.Game"; } }
        public static void Quit() { isQuitting = true; if (quitting != null) quitting(); }
        /// <summary>
        /// Only logs the address; Unity opens it with the system's default handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }

    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out var v) ? Convert.ToString(v) : defaultValue; }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var v) ? Convert.ToInt32(v) : defaultValue; }
        public static bool GetBool(string key, bool defaultValue) { return values.TryGetValue(key, out var v) ? Convert.ToBoolean(v) : defaultValue; }
        /// <summary>
        /// Raises Updated at once with whatever was given through Set, where Unity first fetches
        /// the settings from the remote service.
        /// </summary>
        public static void ForceUpdate() { if (Updated != null) Updated(); }
        /// <summary>Stand-in's own: a value as the remote service would send it.</summary>
        public static void Set(string key, object value) { values[key] = value; }
    }
}

namespace UnityEngine.Analytics
{
    public enum Gender { Male, Female, Unknown }

    /// <summary>No analytics service is here: each call only logs.</summary>
    public static class Analytics
    {
        public static void SetUserGender(Gender gender) { Debug.Log("Analytics gender: " + gender); }
        public static void CustomEvent(string name, IDictionary<string, object> data)
        {
            Debug.Log("Analytics event: " + name + " " + string.Join(", ", data.Select(p => p.Key + "=" + p.Value)));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; internal set; } }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene active;
        static string pending;
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { pending = sceneName; }

        /// <summary>At the end of a frame: every root not kept is destroyed, then the new scene is raised; its objects wake together.</summary>
        internal static void LoadPending()
        {
            if (pending == null) return;
            string sceneName = pending;
            pending = null;
            foreach (var g in GameObject.all.Where(g => g.transform.parent is null && !g.kept).ToList()) Engine.DestroyNow(g);
            active = new Scene { name = sceneName };
            Engine.suspendWake++;
            try { if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single); }
            finally { Engine.Resume(); }
        }
    }
}
