// Stand-in for UnityEngine's runtime services: Time, Input, Application, Screen, Debug, PlayerPrefs
// (kept in a file), Resources (registered prefabs, else blank placeholders), WWW and Caching (real
// reads of file:// and http:// urls, a cache folder that lasts between runs), SceneManager and
// UnityEvent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, realtimeD;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float time { get { return (float)timeD; } }
        public static float realtimeSinceStartup { get { return (float)realtimeD; } }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            timeD += deltaTime;
            realtimeD += dt;
        }

        internal static void Reset()
        {
            timeD = realtimeD = 0;
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = 0;
        }
    }

    public enum KeyCode { None, Escape, UpArrow, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        // The host's finger on the keyboard.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }

        public static bool GetKey(string name)
        {
            // Only these three names are known and any other gives false, while Unity accepts
            // every key name and throws ArgumentException for an unknown one.
            switch (name)
            {
                case "left": return held.Contains(KeyCode.LeftArrow);
                case "right": return held.Contains(KeyCode.RightArrow);
                case "up": return held.Contains(KeyCode.UpArrow);
            }
            return false;
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); EndFrame(); }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Italian, Japanese, Korean, Polish, Portuguese, Russian, Spanish, Thai, Turkish, Unknown }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // The host's switch: off means no connection whatever the machine has.
        public static bool networkSwitch = true;
        public static string streamingAssetsPath = Environment.GetEnvironmentVariable("GAME_STREAMING_ASSETS") ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name) { Engine.pendingScene = name; }

        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.Log("quit");
            Engine.quit = true;
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                if (OperatingSystem.IsAndroid()) return RuntimePlatform.Android;
                if (OperatingSystem.IsIOS()) return RuntimePlatform.IPhonePlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    // A device names the script: zh-TW / zh-HK (Hant) traditional, zh-CN simplified.
                    case "zh":
                        CultureInfo culture = CultureInfo.CurrentUICulture;
                        if (culture.Name == "zh") return SystemLanguage.Chinese;
                        return (culture.Name + culture.Parent.Name).Contains("Hant") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    case "en": return SystemLanguage.English;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "it": return SystemLanguage.Italian;
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    case "pl": return SystemLanguage.Polish;
                    case "pt": return SystemLanguage.Portuguese;
                    case "ru": return SystemLanguage.Russian;
                    case "es": return SystemLanguage.Spanish;
                    case "th": return SystemLanguage.Thai;
                    case "tr": return SystemLanguage.Turkish;
                    case "iv": return SystemLanguage.English;
                }
                return SystemLanguage.Unknown;
            }
        }

        public static NetworkReachability internetReachability
        {
            get
            {
                return networkSwitch && System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed starting values that only the host changes, whereas Unity reports the real window
        /// size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(Convert.ToString(message, CultureInfo.InvariantCulture)); }
        public static void LogError(object message) { Engine.Log("error: " + message); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        // The file that keeps the values between runs.
        public static string FilePath = Environment.GetEnvironmentVariable("GAME_PREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "stunt-game", "playerprefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                values = new Dictionary<string, object>();
                loadedFrom = FilePath;
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        if (p[1] == "i") values[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
                        else values[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                lines.Add(kv.Key + "\t" + (kv.Value is int ? "i" : "f") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, lines);
        }

        // Every saved value, for the host's "prefs".
        public static string Dump()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in Values) lines.Add(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            lines.Sort(StringComparer.Ordinal);
            return string.Join(Environment.NewLine, lines);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) { assets[path] = asset; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            Object found;
            // A path with nothing registered, or with an asset of another type, still gives an
            // object here: a blank GameObject made as an asset, or a new instance of the type
            // named after the path. Unity returns null instead.
            if (assets.TryGetValue(path, out found) && type.IsInstanceOfType(found)) return found;
            if (type == typeof(GameObject)) return Engine.MakeAsset(() => new GameObject(path));
            Object blank = (Object)Activator.CreateInstance(type);
            blank.name = path;
            return blank;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Caching
    {
        public static string FolderPath = Environment.GetEnvironmentVariable("GAME_CACHE")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "stunt-game", "cache");

        internal static string FileFor(string url, int version)
        {
            byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(url));
            return Path.Combine(FolderPath, Convert.ToHexString(hash) + "_" + version);
        }

        public static bool IsVersionCached(string url, int version) { return File.Exists(FileFor(url, version)); }

        public static bool CleanCache()
        {
            if (Directory.Exists(FolderPath)) Directory.Delete(FolderPath, true);
            return true;
        }
    }

    public class WWW
    {
        const int ChunkPerFrame = 8192;
        static readonly HttpClient http = new HttpClient();

        Stream stream;
        long length;
        readonly MemoryStream received = new MemoryStream();
        string cacheFile;

        public bool isDone { get; private set; }
        public string error { get; private set; }
        public float progress { get; private set; }
        public byte[] bytes { get { return received.ToArray(); } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                {
                    // The request is sent and its headers awaited right here, blocking the caller,
                    // whereas Unity's WWW constructor returns at once and loads in the background;
                    // the body then arrives 8192 bytes per frame through PumpAll.
                    HttpResponseMessage response = http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).Result;
                    if (!response.IsSuccessStatusCode)
                    {
                        Fail((int)response.StatusCode + " " + response.ReasonPhrase);
                        return;
                    }
                    length = response.Content.Headers.ContentLength ?? -1;
                    stream = response.Content.ReadAsStreamAsync().Result;
                }
                else
                {
                    string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
                    stream = File.OpenRead(path);
                    length = stream.Length;
                }
            }
            catch (Exception e)
            {
                Fail((e.InnerException ?? e).Message);
                return;
            }
            if (!Engine.frameHooks.Contains(PumpAll)) Engine.frameHooks.Add(PumpAll);
            pending.Add(this);
        }

        static readonly List<WWW> pending = new List<WWW>();

        static void PumpAll()
        {
            foreach (WWW w in pending.ToArray()) w.Pump();
        }

        void Fail(string message)
        {
            error = message;
            isDone = true;
            pending.Remove(this);
        }

        // Reads the next part of the answer; a frame's worth at a time.
        void Pump()
        {
            try
            {
                byte[] buffer = new byte[ChunkPerFrame];
                int n = stream.Read(buffer, 0, buffer.Length);
                received.Write(buffer, 0, n);
                if (n > 0)
                {
                    progress = length > 0 ? Math.Min(1f, (float)received.Length / length) : 0.5f;
                    return;
                }
                stream.Dispose();
                progress = 1f;
                isDone = true;
                pending.Remove(this);
                if (cacheFile != null)
                {
                    Directory.CreateDirectory(Caching.FolderPath);
                    File.WriteAllBytes(cacheFile, received.ToArray());
                }
            }
            catch (Exception e)
            {
                Fail(e.Message);
            }
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            string file = Caching.FileFor(url, version);
            if (File.Exists(file)) return new WWW(file);
            WWW w = new WWW(url);
            w.cacheFile = file;
            return w;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Application.LoadLevel(sceneName); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}
