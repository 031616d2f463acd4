using System;

namespace Host
{
    /// <summary>The start: plays the engine's part (scenes, frames, input) for the game in src/.
    /// Usage: Host [scene] [--rank-server PORT (runs the rank server stand-in)]; then commands on standard input, one a line (see Commands).</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int rankServer = Array.IndexOf(args, "--rank-server");
            if (rankServer >= 0) new StandIn.RankServer(int.Parse(args[rankServer + 1]));
            Game.Boot(args.Length > 0 ? args[0] : Scenes.First);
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
