/*
 * Game gives each test a home folder of its own for the documents folder and the prefs file. It
 * resets the engine's static state (reachability, opened URLs, time scale, screen size, errors,
 * random seed) and then builds a Host that prints to Out. Because that state is static and shared,
 * the assembly attribute turns off parallel test runs. Start loads a scene; Run executes Player
 * commands and returns only the text they added to Out. Click finds a drawn button and clicks its
 * centre.
 */
using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PitCrewTitans.Tests
{
    /// <summary>A run of the game as the Player does it, with a home folder (documents, prefs) of its own.</summary>
    public sealed class Game : IDisposable
    {
        /// <summary>
        /// Read before the constructor changes HOME, so Dispose can restore it.
        /// </summary>
        readonly string oldHome = Environment.GetEnvironmentVariable("HOME");
        public readonly string Home = Path.Combine(Path.GetTempPath(), "pct-" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter Out = new StringWriter();
        public readonly Host Host;

        public Game()
        {
            Directory.CreateDirectory(Home);
            // HOME and the prefs path change before Host is created.
            Environment.SetEnvironmentVariable("HOME", Home);
            PlayerPrefs.path = Path.Combine(Home, "prefs");
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.OpenedURLs.Clear();
            Time.timeScale = 1;
            Screen.width = 960;
            Screen.height = 640;
            Engine.Errors.Clear();
            // A fixed seed makes random choices repeat from run to run.
            UnityEngine.Random.InitState(1);
            Host = new Host(Out);
        }

        public string Documents { get { return Host.DocumentsFolder; } }

        public Game Start(string scene)
        {
            Host.Start(scene);
            return this;
        }

        /// <summary>Runs Player commands; returns what they printed.</summary>
        public string Run(params string[] commands)
        {
            // Marks the output length before the commands run, so Substring returns only their
            // text.
            int from = Out.GetStringBuilder().Length;
            foreach (string c in commands) Host.Execute(c);
            return Out.ToString().Substring(from);
        }

        /// <summary>The control drawn in the last frame whose text (or image) is the one given.</summary>
        public GUIControl Control(string text, string kind = "button")
        {
            // The last match wins, and a control matches by its text or by its image name.
            GUIControl c = GUI.Drawn.LastOrDefault(d => d.kind == kind && (d.text == text || d.image == text));
            Assert.True(c != null, kind + " \"" + text + "\" is not drawn; drawn: " + string.Join("; ", GUI.Drawn));
            return c;
        }

        public bool Shows(string text, string kind = null)
        {
            return GUI.Drawn.Any(d => (kind == null || d.kind == kind) && (d.text == text || d.image == text));
        }

        /// <summary>Clicks the button with that text (or image), as the Player's click does.</summary>
        public string Click(string text)
        {
            // The click command takes the control's rect coordinates unchanged.
            Vector2 p = Control(text).center;
            return Run("click " + p.x + " " + p.y);
        }

        public static T Find<T>() where T : Component
        {
            // Returns the first object holding T, in Engine.Objects order, or null when none has
            // it.
            foreach (GameObject go in Engine.Objects())
                if (go.GetComponent<T>() is T c) return c;
            return null;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HOME", oldHome);
            // An IOException is swallowed, so the folder can be left behind.
            try { Directory.Delete(Home, true); } catch (IOException) { }
        }
    }
}
