// A stand-in for the Unity engine, not the engine: the device (application, prefs, screen, touches, time, keyboards).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Application
    {
        /// <summary>The game's data folder (a setting of the host).</summary>
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/');
        /// <summary>Set by the host's `net on|off`.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>The URLs opened, in order.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        /// <summary>
        /// Always false in this stub, whereas Unity gives true when the game runs inside the
        /// editor.
        /// </summary>
        public static bool isEditor { get { return false; } }

        public static string loadedLevelName { get { return Engine.LoadedLevel; } }

        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Engine.Print("OpenURL: " + url);
        }
    }

    public static class SystemInfo
    {
        /// <summary>A setting of the host.</summary>
        public static string deviceModel = "iPhone";
    }

    public static class Handheld
    {
        public static int vibrations;

        public static void Vibrate()
        {
            vibrations++;
            Engine.Print("Vibrate");
        }
    }

    /// <summary>Kept in a file (one `kind key value` line each), so that they outlive a run.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, object> values;
        static bool dirty;

        /// <summary>The prefs file; setting it reads that file.</summary>
        public static string path
        {
            get { return file ?? (file = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", "Library", "Preferences", "PitCrewTitans.prefs")); }
            set { file = value; values = null; }
        }

        static Dictionary<string, object> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, object>();
            if (!File.Exists(path)) return values;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), v = Unescape(p[2]);
                values[key] = p[0] == "int" ? int.Parse(v) : p[0] == "float" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
            }
            return values;
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        static string Unescape(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n);
                }
                else b.Append(s[i]);
            }
            return b.ToString();
        }

        /// <summary>Writes the prefs file when something changed.</summary>
        public static void Save()
        {
            if (!dirty) return;
            dirty = false;
            var b = new StringBuilder();
            foreach (var pair in Values())
            {
                string kind = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                string v = pair.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString();
                b.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, b.ToString());
        }

        /// <summary>Every key and value, for the host's `prefs`.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All() { return Values(); }

        static void Set(string key, object value)
        {
            Values()[key] = value;
            dirty = true;
        }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }

        public static void DeleteKey(string key) { if (Values().Remove(key)) dirty = true; }

        public static void DeleteAll() { Values().Clear(); dirty = true; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values().TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue) { return Values().TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Values().TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
    }

    public static class Screen
    {
        /// <summary>960 x 640 unless the host says otherwise.</summary>
        public static int width = 960, height = 640;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public static class Input
    {
        static List<Touch> touches = new List<Touch>();
        public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;

        /// <summary>Gives the touches of the next frame (screen coordinates, y up).</summary>
        public static void SetTouches(params Touch[] next) { touches = new List<Touch>(next); }

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>
        /// Touches last a single frame in this stub, so the host must resend a held finger. Unity
        /// keeps reporting a touch, as Stationary or Moved, for as long as the finger stays down.
        /// </summary>
        internal static void EndFrame() { touches = new List<Touch>(); }

        internal static void Clear() { touches = new List<Touch>(); }
    }

    public static class Time
    {
        static float scale = 1;

        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// Scaled by timeScale and read-only in this stub, whereas Unity's fixedDeltaTime is a
        /// settable interval that timeScale does not change.
        /// </summary>
        public static float fixedDeltaTime { get { return Engine.FixedStep * scale; } }
        public static float timeScale { get { return scale; } set { scale = value; } }

        /// <summary>
        /// Every frame advances by the same fixed step, scaled by timeScale, whereas in Unity
        /// deltaTime follows the real time each frame took.
        /// </summary>
        internal static void Advance()
        {
            deltaTime = Engine.FixedStep * scale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            realtimeSinceStartup += Engine.FixedStep;
        }

        internal static void LevelLoaded() { timeSinceLevelLoad = 0; }
    }

    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    public enum iPhoneKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    /// <summary>The on-screen keyboard shared by TouchScreenKeyboard and iPhoneKeyboard; the host's `type` fills and finishes it.</summary>
    public class Keyboard
    {
        internal static Keyboard open;
        static int closeAfter = -1;
        public string text = string.Empty;
        public bool done;

        public static bool AnyOpen { get { return open != null; } }

        public static bool visible { get { return open != null; } }

        public static bool hideInput { get; set; }

        /// <summary>The host's typing: fills the open keyboard and finishes it; it hides after the next frame.</summary>
        public static bool Type(string text)
        {
            if (open == null) return false;
            open.text = text;
            open.done = true;
            closeAfter = Engine.FrameCount + 1;
            return true;
        }

        internal static void EndFrame()
        {
            if (open != null && open.done && Engine.FrameCount >= closeAfter) open = null;
        }

        internal static T Show<T>(T keyboard, string text) where T : Keyboard
        {
            keyboard.text = text ?? string.Empty;
            open = keyboard;
            Engine.Print("Keyboard open: \"" + keyboard.text + "\" (type TEXT to enter)");
            return keyboard;
        }
    }

    public class TouchScreenKeyboard : Keyboard
    {
        /// <summary>
        /// Only the text is used: type, autocorrection, multiline, secure, alert and placeholder
        /// are ignored, whereas Unity passes them to the device keyboard.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder)
        {
            return Show(new TouchScreenKeyboard(), text);
        }
    }

    public class iPhoneKeyboard : Keyboard
    {
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;

        /// <summary>
        /// As with TouchScreenKeyboard.Open, every argument except text is ignored in this stub.
        /// </summary>
        public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert)
        {
            return Show(new iPhoneKeyboard(), text);
        }
    }
}
