using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace Host
{
    /// <summary>Starts the game the way the engine does: a fresh world, the saved PlayerPrefs, the scenes and prefabs
    /// registered, the first scene loaded.</summary>
    public static class Game
    {
        public static void Boot(string scene, IEnumerable<string> prefs)
        {
            Engine.Reset();
            foreach (string pref in prefs)
            {
                string[] kv = pref.Split('=', 2);
                if (int.TryParse(kv[1], out int i)) PlayerPrefs.SetInt(kv[0], i);
                else PlayerPrefs.SetString(kv[0], kv[1]);
            }
            Scenes.Register();
            Engine.LoadScene(scene);
            Engine.Step();
        }
    }
}
