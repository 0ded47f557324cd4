// Stand-in for the Unity engine's platform services (UnityEngine.Application, Screen, Handheld,
// Input, PlayerPrefs): the host sets the platform, the network state and the pointer and keys;
// PlayerPrefs are kept in a file in the data folder the host chooses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.alnezo.game";
        /// <summary>URLs opened, newest last (what a user would see leave the game).</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested { get; internal set; }
        public static string persistentDataPath { get { Directory.CreateDirectory(PlayerPrefs.DataFolder); return PlayerPrefs.DataFolder; } }

        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Console.WriteLine("[url] opened " + url);
        }

        /// <summary>
        /// Only a flag is set and a line printed, unlike a Unity player, which closes the
        /// application.
        /// </summary>
        public static void Quit()
        {
            QuitRequested = true;
            Console.WriteLine("[app] quit");
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; }
    }

    public static class Handheld
    {
        /// <summary>
        /// Only a line is printed, unlike Unity, which vibrates the device.
        /// </summary>
        public static void Vibrate() { Console.WriteLine("[device] vibrate"); }
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13 }

    public static class Input
    {
        static bool held, pressed;
        static readonly Queue<(char kind, Vector3 at)> pointer = new Queue<(char, Vector3)>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), queuedKeys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }
        public static bool multiTouchEnabled { get; set; } = true;

        // ---- fed by the host; a press or release takes a frame of its own, as a real touch does ----
        public static void PointerDown(float x, float y) { pointer.Enqueue(('d', new Vector3(x, y, 0))); }
        public static void PointerMove(float x, float y) { pointer.Enqueue(('m', new Vector3(x, y, 0))); }
        public static void PointerUp() { pointer.Enqueue(('u', mousePosition)); }
        public static void PressKey(KeyCode key) { queuedKeys.Add(key); }

        internal static void Reset()
        {
            held = pressed = false;
            pointer.Clear(); keysDown.Clear(); queuedKeys.Clear();
        }

        internal static void BeginFrame()
        {
            while (pointer.Count > 0)
            {
                var e = pointer.Dequeue();
                if (e.kind != 'u') mousePosition = e.at;
                if (e.kind == 'd') { held = pressed = true; break; }
                if (e.kind == 'u') { held = false; break; }
            }
            keysDown.UnionWith(queuedKeys);
            queuedKeys.Clear();
        }

        internal static void EndFrame()
        {
            pressed = false;
            keysDown.Clear();
        }

        /// <summary>
        /// Only button 0 ever reports a press, unlike Unity, which also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string folder = Path.Combine(Path.GetTempPath(), "alnezo-data");

        /// <summary>The folder that holds the prefs file; the host sets it before the game starts.</summary>
        public static string DataFolder
        {
            get { return folder; }
            set { folder = value; values = null; }
        }

        static string FilePath { get { return Path.Combine(folder, "playerprefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        /// <summary>
        /// Every set writes the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save or quit.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        /// <summary>
        /// Ints are stored as strings, so GetInt reads a numeric value set with SetString and
        /// GetString reads one set with SetInt, unlike Unity, which returns the default when the
        /// stored type differs.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
