// Stand-in for the Unity engine (UnityEngine): Debug, PlayerPrefs, Resources, Application and Handheld.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

    /// <summary>Each message is one line on standard output.</summary>
    public static class Debug
    {
        /// <summary>
        /// Writes to standard output rather than to Unity's console. LogWarning prints the same way
        /// as Log, with no warning marking.
        /// </summary>
        public static void Log(object message) { Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Log(message); }
    }

    /// <summary>
    /// Kept in memory; after UseFile(path) also in that file, one key a line: a type letter (i, f or s), the key and
    /// the value, separated by tabs, with backslash, tab, newline and carriage return escaped.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Loads the file if it exists (over what is in memory); Save writes it from then on.</summary>
        public static void UseFile(string path)
        {
            file = path;
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]), value = Unescape(parts[2]);
                if (parts[0] == "i") values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                else if (parts[0] == "s") values[key] = value;
            }
        }

        public static void Save()
        {
            if (file == null) return;
            List<string> keys = new List<string>(values.Keys);
            keys.Sort(StringComparer.Ordinal);
            StringBuilder sb = new StringBuilder();
            foreach (string key in keys)
            {
                object v = values[key];
                string type = v is int ? "i" : v is float ? "f" : "s";
                string text = v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(file, sb.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        internal static void Clear()
        {
            values.Clear();
            file = null;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        /// <summary>The default when the key is missing or holds another type.</summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
    }

    /// <summary>
    /// Load gives the asset registered under the path; else a blank placeholder Texture (a Material for
    /// Load&lt;Material&gt;) named after the path, the same one each time; other types (GameObject...) give null.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) { registered[path] = asset; }

        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (registered.TryGetValue(path, out asset) && asset is T) return (T)asset;
            // When a path is not registered, textures and materials get a blank named placeholder,
            // unlike Unity, which returns null for a missing resource.
            bool texture = typeof(T).IsAssignableFrom(typeof(Texture));
            if (!texture && typeof(T) != typeof(Material)) return null;
            string key = (texture ? "t:" : "m:") + path;
            if (!placeholders.TryGetValue(key, out asset))
            {
                asset = texture ? (Object)new Texture(path) : new Material(path);
                placeholders[key] = asset;
            }
            return (T)asset;
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which unloads unreferenced assets.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        internal static void Clear()
        {
            registered.Clear();
            placeholders.Clear();
        }
    }

    public static class Application
    {
        public static NetworkReachability internetReachability
        {
            get { return Engine.InternetReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        /// <summary>
        /// Only records the name and prints it; unlike Unity, no scene is loaded.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.LoadedLevel = name;
            Console.Out.WriteLine("Application.LoadLevel: " + name);
        }

        /// <summary>
        /// Prints the URL instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("Application.OpenURL: " + url); }

        /// <summary>Saves the prefs, as Unity does on quitting, and sets Engine.QuitRequested.</summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
            PlayerPrefs.Save();
            Console.Out.WriteLine("Application.Quit");
        }
    }

    public static class Handheld
    {
        /// <summary>
        /// Prints the path and returns true at once; unlike Unity, no movie plays.
        /// </summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode = FullScreenMovieControlMode.Full,
            FullScreenMovieScalingMode scalingMode = FullScreenMovieScalingMode.AspectFit)
        {
            Console.Out.WriteLine("Handheld.PlayFullScreenMovie: " + path);
            return true;
        }
    }
}
