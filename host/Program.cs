using System;
using System.Collections.Generic;

namespace Host
{
    /// <summary>The start: plays the engine's part (scenes, frames, input) for the game in src/.
    /// Usage: Host [scene] [--pref KEY=VALUE]... [--rank-server PORT]; then commands on standard input, one a line (see Commands).
    /// --pref sets a PlayerPrefs value saved by an earlier run; --rank-server runs the rank server stand-in in this process.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = Scenes.First;
            List<string> prefs = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--rank-server") new StandIn.RankServer(int.Parse(args[++i]));
                else if (args[i] == "--pref") prefs.Add(args[++i]);
                else scene = args[i];
            }
            Game.Boot(scene, prefs);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Commands.Execute(line, Console.Out);
            }
            StandIn.Engine.Quit();
            return 0;
        }
    }
}
