using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using StandIn;
using TeldeVio;
using UnityEngine;

namespace Tests
{
    /// <summary>Starts the game as host/ does, as if in a fresh process, and plays it with host's commands.</summary>
    public static class Play
    {
        private static Dictionary<FieldInfo, object> s_Statics;

        /// <summary>Game statics back to their first values (a fresh process), then host's boot of the scene.
        /// prefs are PlayerPrefs set before the scene loads, as a player's saved data.</summary>
        public static void Start(string scene, params (string key, object value)[] prefs)
        {
            Fresh();
            foreach (var (key, value) in prefs)
            {
                if (value is int i) PlayerPrefs.SetInt(key, i);
                else PlayerPrefs.SetString(key, (string)value);
            }
            Host.Scenes.Register();
            Engine.LoadScene(scene);
            Engine.Step();
        }

        /// <summary>A fresh process: game statics back to their first values, no event listeners, an empty engine world.</summary>
        public static void Fresh()
        {
            RestoreStatics();
            EventCenter.Ins.RemoveAllListener();
            SocketEvent.Ins.RemoveAllListener();
            Engine.Reset();
        }

        /// <summary>Runs host commands, one a line; returns what they printed.</summary>
        public static string Do(params string[] lines)
        {
            StringWriter output = new StringWriter();
            foreach (string line in lines)
            {
                Host.Commands.Execute(line, output);
            }
            return output.ToString();
        }

        public static GameObject Find(string path) => Host.Commands.Find(path);

        /// <summary>Whether an active object stands at path.</summary>
        public static bool Shown(string path) => GameObject.Find(path) != null;

        /// <summary>The text a Text or TextMesh Pro text at path shows.</summary>
        public static string Txt(string path)
        {
            GameObject go = Find(path);
            return go.GetComponent<UnityEngine.UI.Text>()?.text ?? go.GetComponent<TMPro.TMP_Text>().text;
        }

        /// <summary>Frames until done, at most limit game seconds; every runs each frame.</summary>
        public static void Until(Func<bool> done, float limit, Action every = null)
        {
            for (int i = 0; i < limit * 60 && !done(); i++)
            {
                every?.Invoke();
                Engine.Step();
            }
            Xunit.Assert.True(done());
        }

        /// <summary>Takes the first values when the test assembly loads, before any test runs game code.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Snapshot()
        {
            RestoreStatics();
        }

        private static void RestoreStatics()
        {
            bool first = s_Statics == null;
            if (first)
            {
                s_Statics = new Dictionary<FieldInfo, object>();
            }
            foreach (Type t in typeof(GameConfig).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters)
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral || f.IsInitOnly)
                    {
                        continue;
                    }
                    if (first)
                    {
                        s_Statics[f] = Copy(f.GetValue(null));
                    }
                    else if (s_Statics.TryGetValue(f, out object value))
                    {
                        f.SetValue(null, Copy(value));
                    }
                }
            }
        }

        /// <summary>Collections are copied, so a run's changes never reach the first values.</summary>
        private static object Copy(object value)
        {
            Type t = value?.GetType();
            bool collection = t != null && t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>));
            return collection ? Activator.CreateInstance(t, value) : value;
        }
    }
}
