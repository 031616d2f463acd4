using System;

namespace Host
{
    /// <summary>The start: plays the engine's part for the game in src/.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("host: no scenes yet");
            return 0;
        }
    }
}
