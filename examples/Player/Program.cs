/*
 * Parses the command-line options into static engine settings, checks the scene name against
 * Scenes, then runs a Host on the console streams. The options are applied before the Host is
 * built and the scene is loaded, so scene scripts see the chosen prefs file, network state, device
 * model and screen size from their first frame.
 */
using System;
using UnityEngine;

namespace Player
{
    /// <summary>dotnet run --project examples/Player -- SCENE [--prefs FILE] [--net on|off] [--device MODEL] [--screen WxH],
    /// then commands on standard input (wait, tap, drag, hold, click, type, show, prefs, net, quit).</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = null;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    // Each option takes the next argument; an option given last with no value
                    // throws, because args[++i] runs past the end.
                    case "--prefs": PlayerPrefs.path = args[++i]; break;
                    case "--net": Application.internetReachability = args[++i] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
                    case "--device": SystemInfo.deviceModel = args[++i]; break;
                    case "--screen":
                        // "--screen 1024x768" splits into width 1024 and height 768; a size
                        // without an x, or with non-numeric parts, throws.
                        string[] size = args[++i].Split('x');
                        Screen.width = int.Parse(size[0]);
                        Screen.height = int.Parse(size[1]);
                        break;
                    // Any other argument is taken as the scene name; if several are given, the
                    // last one wins.
                    default: scene = args[i]; break;
                }
            }
            if (scene == null || !Scenes.Has(scene))
            {
                Console.Error.WriteLine("usage: Player SCENE [--prefs FILE] [--net on|off] [--device MODEL] [--screen WxH]; scenes: " + string.Join(", ", Scenes.Names));
                // Exit code 2 means a missing or unknown scene; 0 means the session ran to its
                // end.
                return 2;
            }
            var host = new Host(Console.Out);
            host.Start(scene);
            host.Run(Console.In);
            return 0;
        }
    }
}
