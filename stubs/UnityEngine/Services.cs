// Stand-in for UnityEngine (engine): Time, Debug, Application, SystemInfo, PlayerPrefs (persisted to a
// file whose path the host sets), Resources (text assets copied next to the program, and assets the
// host registers), TextAsset, and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        private static float timeScaleField = 1f;
        public static float deltaTimeFrame { get; private set; }
        public static float deltaTime { get { return inFixedTimeStep ? fixedDeltaTime : deltaTimeFrame; } }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>Real time between fixed steps: fixedDeltaTime over timeScale.</summary>
        public static float fixedUnscaledDeltaTime { get { return timeScaleField > 0f ? fixedDeltaTime / timeScaleField : fixedDeltaTime; } }
        public static float time { get; private set; }
        public static float fixedTime { get; internal set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static bool inFixedTimeStep { get; internal set; }
        public static float timeScale
        {
            get { return timeScaleField; }
            set
            {
                if (value < 0f || value > 100f) { Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); return; }
                timeScaleField = value;
            }
        }

        internal static void ResetClock()
        {
            timeScaleField = 1f;
            deltaTimeFrame = unscaledDeltaTime = smoothDeltaTime = 0f;
            fixedDeltaTime = 0.02f;
            time = fixedTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            inFixedTimeStep = false;
        }

        internal static void BeginFrame(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            deltaTimeFrame = frame * timeScaleField;
            smoothDeltaTime = frameCount == 1 ? deltaTimeFrame : smoothDeltaTime + (deltaTimeFrame - smoothDeltaTime) * 0.2f;
            time += deltaTimeFrame;
            realtimeSinceStartup += frame;
        }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
        /// <summary>
        /// Draws nothing in this stub; in Unity the ray shows in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        private static void Write(LogType type, object message, string stack)
        {
            string text = message == null ? "Null" : message.ToString();
            if (Host.printLog) Console.WriteLine((type == LogType.Log ? "" : "[" + type + "] ") + text);
            Application.RaiseLog(text, stack ?? "", type);
        }
    }

    public enum RuntimePlatform
    {
        Android = 11
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
        Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
        Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
        Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// These three are settable and start from fixed values here, while in Unity they are
        /// read-only and come from the build's player settings.
        /// </summary>
        public static string identifier { get; set; } = "com.soltalix.taxi";
        public static string version { get; set; } = "1.0";
        public static string productName { get; set; } = "Taxi";
        /// <summary>
        /// Settable and Android by default here; in Unity it is read-only and reports the platform
        /// the player runs on.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        /// <summary>
        /// Only adds the URL to the host's list; Unity hands it to the system, which opens it in a
        /// browser or matching app.
        /// </summary>
        public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }

        internal static void RaiseLog(string condition, string stack, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null) handler(condition, stack, type);
        }
        internal static void ResetLog() { logMessageReceived = null; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Host.deviceUniqueIdentifier; } }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string[]> values = new Dictionary<string, string[]>();
        private static string file;

        internal static void Open(string path)
        {
            file = path;
            values = new Dictionary<string, string[]>();
            if (path != null && File.Exists(path) && new FileInfo(path).Length > 0)
                values = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) ?? values;
        }

        /// <summary>
        /// Writes the whole map only when called; Unity also writes prefs to disk on its own when
        /// the application quits.
        /// </summary>
        public static void Save()
        {
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }

        public static void SetInt(string key, int value) { values[key] = new[] { "i", value.ToString(System.Globalization.CultureInfo.InvariantCulture) }; }
        public static void SetFloat(string key, float value) { values[key] = new[] { "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture) }; }
        public static void SetString(string key, string value) { values[key] = new[] { "s", value ?? "" }; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out string[] v) && v[0] == "i" ? int.Parse(v[1], System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            return values.TryGetValue(key, out string[] v) && v[0] == "f" ? float.Parse(v[1], System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        }
        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out string[] v) && v[0] == "s" ? v[1] : defaultValue;
        }
    }

    public class TextAsset : Object
    {
        private readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }

    public static class Resources
    {
        private static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        private static Object Load(string path, Type type)
        {
            if (Host.resources.TryGetValue(path, out Object asset))
                return type.IsInstanceOfType(asset) ? asset : null;
            // Files under the Resources folder load only as TextAsset, with their content read as
            // text whatever the extension, so a request for another type gives null; Unity imports
            // each file as its own asset type.
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            string file = FindFile(path);
            if (file == null) return null;
            TextAsset text = new TextAsset(File.ReadAllText(file));
            text.name = Path.GetFileNameWithoutExtension(file);
            return text;
        }

        public static Object[] LoadAll(string path)
        {
            List<Object> list = new List<Object>();
            string prefix = path.Length == 0 ? "" : path.TrimEnd('/') + "/";
            foreach (KeyValuePair<string, Object> pair in Host.resources)
                if (prefix.Length == 0 || pair.Key.StartsWith(prefix) || pair.Key == path) list.Add(pair.Value);
            string dir = Path.Combine(Folder, path);
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir))
                {
                    TextAsset text = new TextAsset(File.ReadAllText(file));
                    text.name = Path.GetFileNameWithoutExtension(file);
                    list.Add(text);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Returns an operation that is already finished and frees nothing; in Unity it unloads
        /// assets no longer referenced and finishes later.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }

        private static string FindFile(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Folder, path));
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(path);
            foreach (string file in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(file) == stem) return file;
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    public abstract class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type[] types;
        public RequireComponent(Type type) { types = new[] { type }; }
    }
}
