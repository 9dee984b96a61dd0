/*
 * Runs a scripted session against the Engine. The constructor routes output and scene loading,
 * Start loads a scene and runs frames until the loaded level stops changing, and Run passes each
 * input line to Execute until input ends or a quit arrives. Each command becomes synthetic
 * touches, a GUI click or typed text, followed by Engine.Frame calls at a fixed 30 frames a
 * second, so durations in seconds turn into frame counts. Show prints the last frame's GUI
 * controls and the active objects, projecting world positions through the camera that MainCamera
 * picks. PlayerPrefs are saved once, when Run ends.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Player
{
    /// <summary>The host's part: loads scenes into the stand-in engine, runs its frames and carries out typed commands.</summary>
    public class Host
    {
        /// <summary>
        /// Converts seconds in commands into frame counts, and lets Show turn Engine.FrameCount
        /// back into seconds.
        /// </summary>
        public const int FramesPerSecond = 30;
        /// <summary>
        /// Every line that Execute and Show print goes here; the same writer is also handed to
        /// Engine.Out.
        /// </summary>
        readonly TextWriter output;

        public Host(TextWriter output)
        {
            this.output = output;
            Engine.Out = output;
            // Scenes.Setup becomes the engine's scene loader before Start can call Engine.Load.
            Engine.SceneLoader = Scenes.Setup;
            // .NET on Linux takes SpecialFolder.Personal for $HOME/Documents ("" while missing); on the device it is the app's home.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Environment.GetEnvironmentVariable("HOME"));
            // Once Personal resolves to the home directory, this makes Documents under it;
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(DocumentsFolder);
        }

        /// <summary>The device's documents folder, made when there is none.</summary>
        public static string DocumentsFolder { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Documents"); } }

        /// <summary>Loads a scene and runs its first frame (and that of any scene it loads at once, as Launch does).</summary>
        public void Start(string scene)
        {
            Engine.Load(scene);
            string level;
            do
            {
                // The level is recorded before each frame, so a scene that loads another during
                // its first frame gets one more frame. For example, if A switches to B in its
                // first frame, B gets a frame too, and the loop stops after the first frame that
                // leaves the level unchanged.
                level = Engine.LoadedLevel;
                Frames(1);
            } while (level != Engine.LoadedLevel);
        }

        public void Frames(int count)
        {
            // A count of zero or less runs no frames.
            for (int i = 0; i < count; i++) Engine.Frame();
        }

        /// <summary>
        /// The invariant culture makes "0.5" parse the same under any system locale; malformed text
        /// throws FormatException, which Execute reports as a bad command.
        /// </summary>
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>
        /// Every synthetic touch uses finger 0 and a tap count of 1, so commands model a single
        /// finger; delta stays zero except during drag moves.
        /// </summary>
        static Touch Finger(float x, float y, TouchPhase phase, Vector2 delta = default)
        {
            return new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase, deltaPosition = delta, tapCount = 1 };
        }

        /// <summary>
        /// Each call replaces the whole touch set and advances exactly one frame, so scripts see
        /// one touch phase per frame.
        /// </summary>
        void Touches(params Touch[] touches)
        {
            Input.SetTouches(touches);
            Engine.Frame();
        }

        /// <summary>Carries out one command line; false on quit.</summary>
        public bool Execute(string line)
        {
            // Null separators split on any whitespace, and RemoveEmptyEntries collapses runs of
            // spaces, so p[0] is always the command word.
            string[] p = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines are ignored and keep the session going.
            if (p.Length == 0) return true;
            try
            {
                switch (p[0])
                {
                    case "quit": return false;
                    case "wait":
                        // Seconds are rounded to the nearest frame, with a minimum of one: "wait
                        // 0.5" runs 15 frames, and "wait 0.01" rounds to 0 but still runs 1.
                        Frames(Math.Max(1, (int)Math.Round(F(p[1]) * FramesPerSecond)));
                        break;
                    case "tap":
                        // A tap sends Began in one frame and Ended in the next, then runs one idle
                        // frame after the finger is gone.
                        Touches(Finger(F(p[1]), F(p[2]), TouchPhase.Began));
                        Touches(Finger(F(p[1]), F(p[2]), TouchPhase.Ended));
                        Frames(1);
                        break;
                    case "drag":
                        Drag(F(p[1]), F(p[2]), F(p[3]), F(p[4]));
                        break;
                    case "hold":
                        Touches(Finger(F(p[1]), F(p[2]), TouchPhase.Began));
                        // The third argument is the duration. For example, "hold 100 200 1" sends
                        // Began, 30 Stationary frames and Ended, then one idle frame.
                        for (int i = Math.Max(1, (int)Math.Round(F(p[3]) * FramesPerSecond)); i > 0; i--)
                            Touches(Finger(F(p[1]), F(p[2]), TouchPhase.Stationary));
                        Touches(Finger(F(p[1]), F(p[2]), TouchPhase.Ended));
                        Frames(1);
                        break;
                    case "click":
                        GUI.Click(F(p[1]), F(p[2]));
                        Frames(2);
                        break;
                    case "type":
                        // The text is everything after "type " in the trimmed line, so inner and
                        // leading spaces survive: "type  hi" gives " hi". A bare "type" gives
                        // empty text.
                        string text = line.Trim().Length > 4 ? line.Trim().Substring(5) : string.Empty;
                        // Keyboard.Type is tried first; the text goes to GUI.Type only when it
                        // returns false.
                        if (!Keyboard.Type(text)) GUI.Type(text);
                        Frames(2);
                        break;
                    case "show":
                        Show();
                        break;
                    case "prefs":
                        // An optional second argument keeps only keys starting with that prefix;
                        // ordinal ordering keeps the output the same from run to run.
                        foreach (var pair in PlayerPrefs.All().Where(kv => p.Length < 2 || kv.Key.StartsWith(p[1])).OrderBy(kv => kv.Key, StringComparer.Ordinal))
                            output.WriteLine(pair.Key + " = " + (pair.Value is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : pair.Value));
                        break;
                    case "net":
                        // Only the word "off" cuts the network; any other word makes it reachable
                        // over the local network.
                        Application.internetReachability = p[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                        break;
                    default:
                        output.WriteLine("unknown command: " + p[0] + " (wait, tap, drag, hold, click, type, show, prefs, net, quit)");
                        break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                output.WriteLine("bad command: " + line);
            }
            return true;
        }

        /// <summary>A touch that begins at one point, moves to the other over a third of a second, and ends there.</summary>
        void Drag(float x1, float y1, float x2, float y2)
        {
            // Ten Moved frames at 30 a second make up the third of a second. Each step's delta is
            // a tenth of the whole offset, so a drag from (0, 0) to (100, 50) moves (10, 5) per
            // frame.
            const int steps = 10;
            Touches(Finger(x1, y1, TouchPhase.Began));
            for (int i = 1; i <= steps; i++)
                Touches(Finger(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps, TouchPhase.Moved, new Vector2((x2 - x1) / steps, (y2 - y1) / steps)));
            Touches(Finger(x2, y2, TouchPhase.Ended));
            Frames(1);
        }

        /// <summary>What the screen shows: the GUI of the last frame, GUI texts and textures, and the named objects on screen.</summary>
        public void Show()
        {
            // Elapsed time is frames divided by 30, with one decimal: 45 frames prints "1.5 s".
            output.WriteLine("scene " + Engine.LoadedLevel + ", " + (Engine.FrameCount / (float)FramesPerSecond).ToString("0.0", CultureInfo.InvariantCulture) + " s");
            foreach (GUIControl c in GUI.Drawn) output.WriteLine("  " + c);
            Camera view = MainCamera();
            // Inactive objects are skipped. An active one can print up to three lines, one each
            // for its GUIText, GUITexture and Renderer.
            foreach (GameObject go in Engine.Objects().Where(o => o.active))
            {
                GUIText t = go.GetComponent<GUIText>();
                if (t != null && t.enabled && !string.IsNullOrEmpty(t.text))
                    output.WriteLine("  guitext " + go.name + " \"" + t.text.Replace("\n", "\\n") + "\" at " + Point(t.ScreenPoint()));
                GUITexture g = go.GetComponent<GUITexture>();
                if (g != null && g.enabled)
                    output.WriteLine("  guitexture " + go.name + (g.texture == null ? "" : " [" + g.texture.name + "]") + " at " + Point(g.ScreenPoint()) + " inset " + g.pixelInset);
                Renderer r = go.GetComponent<Renderer>();
                // Renderers are listed only when a camera was found, because their screen
                // positions come from projecting through it.
                if (r != null && r.enabled && view != null)
                    output.WriteLine("  object " + go.name + (go.tag == "Untagged" ? "" : " (" + go.tag + ")") + (r.sharedMaterial.mainTexture == null ? "" : " [" + r.sharedMaterial.mainTexture.name + "]")
                        + " at " + Point(view.WorldToScreenPoint(go.transform.position)));
            }
        }

        /// <summary>
        /// Each coordinate is rounded to the nearest pixel: (12.6, 3.4) prints "13 3".
        /// </summary>
        static string Point(Vector2 p) { return Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(p.y); }

        /// <summary>The camera that `show` projects objects through: the one tagged MainCamera, else the first on.</summary>
        public static Camera MainCamera()
        {
            // Inactive objects are skipped. A tag match wins even if its camera is disabled, but
            // the fallback takes only an enabled camera. When neither is found, null is returned
            // and Show lists no renderers.
            Camera first = null;
            foreach (GameObject go in Engine.Objects())
            {
                Camera c = go.GetComponent<Camera>();
                if (c == null || !go.active) continue;
                if (go.tag == "MainCamera") return c;
                if (first == null && c.enabled) first = c;
            }
            return first;
        }

        /// <summary>Runs commands from a reader until it ends or says quit.</summary>
        public void Run(TextReader commands)
        {
            string line;
            // Execute returns false on quit, which stops the loop, so lines after quit are never
            // read.
            while ((line = commands.ReadLine()) != null && Execute(line)) { }
            // Prefs are saved whether input ran out or quit was typed.
            PlayerPrefs.Save();
        }
    }
}
