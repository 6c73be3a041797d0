// Stand-in for the Unity engine's platform services: Application, PlayerPrefs (kept in a file),
// WWW / AssetBundle / Caching (reading local files), Debug, Input (a pointer the player moves),
// Camera, Screen, and the Android bridge (AndroidJavaClass/Object) that reaches the host app stand-in.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>Settable in the stand-in: the player runs as Android, tests may pick another.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static string dataPath { get; set; } = "";
    }

    public static class Debug
    {
        static readonly bool verbose = Environment.GetEnvironmentVariable("UNITY_LOG") != null;
        public static void Log(object message) { if (verbose) Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Log(message); }
        /// <summary>Errors go to standard error and to the event log that `show` prints.</summary>
        public static void LogError(object message)
        {
            Console.Error.WriteLine("error: " + message);
            Engine.Report("error: " + message);
        }
    }

    /// <summary>Preferences in memory, written through to a file in <see cref="Folder"/> when one is named.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string folder;
        public static string Folder { get { return folder; } set { folder = value; values = null; } }
        static string FilePath { get { return folder == null ? null : Path.Combine(folder, "playerprefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (FilePath != null && File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }
        public static void Save()
        {
            if (FilePath == null) return;
            Directory.CreateDirectory(folder);
            var lines = new List<string>();
            foreach (var pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            string s; int v;
            return Values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            string s;
            return Values.TryGetValue(key, out s) ? s : defaultValue;
        }
    }

    public class AssetBundle : Object { }

    public static class Caching
    {
        public static bool ClearCache() { return true; }
    }

    /// <summary>Finds the local file a URL names; done on the frame after it is made.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly int frame;
        readonly string path;
        public string url { get; private set; }
        public string error { get; private set; }

        WWW(string url)
        {
            this.url = url;
            frame = Time.frameCount;
            path = LocalPath(url);
        }

        /// <summary>file://X is X; jar:file://A!/B is B inside the unpacked app folder A.</summary>
        static string LocalPath(string url)
        {
            string p = url;
            if (p.StartsWith("jar:")) p = p.Substring(4);
            if (p.StartsWith("file://")) p = p.Substring(7);
            int bang = p.IndexOf("!/");
            if (bang >= 0) p = Path.Combine(p.Substring(0, bang), p.Substring(bang + 2));
            return p;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public bool isDone
        {
            get
            {
                if (Time.frameCount <= frame) return false;
                if (!File.Exists(path)) error = "Cannot load file " + url;
                return true;
            }
        }
        public override bool keepWaiting { get { return !isDone; } }
        public AssetBundle assetBundle { get { return isDone && error == null ? new AssetBundle { name = Path.GetFileName(path) } : null; } }
        public void Dispose() { }
    }

    /// <summary>The pointer the player drives: a release is seen during the frame after it happens.</summary>
    public static class Input
    {
        static Vector2 pointer;
        static bool down, upPending, upNow;
        public static Vector3 mousePosition { get { return pointer; } }
        public static bool GetMouseButton(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && upNow; }
        public static void SetPointer(Vector2 position, bool pressed)
        {
            pointer = position;
            if (!pressed && down) upPending = true;
            down = pressed;
        }
        internal static void BeginFrame() { upNow = upPending; upPending = false; }
        internal static void EndFrame() { upNow = false; }
    }

    public class Camera : Behaviour
    {
        static Camera mainCamera;
        /// <summary>One camera whose screen and world points are the same (one unit a pixel).</summary>
        public static Camera main { get { return mainCamera ?? (mainCamera = new Camera()); } }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public static class Screen
    {
        public static int height { get; set; } = 1080;
    }

    /// <summary>The Android bridge: currentActivity.Call("callApp", json) reaches the host app stand-in.</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject) && fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject("currentActivity");
            throw new InvalidOperationException("No static field " + fieldName + " on " + className);
        }
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "callApp") Host.HostApp.CallApp((string)args[0]);
            else throw new InvalidOperationException("No method " + methodName + " on " + className);
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
