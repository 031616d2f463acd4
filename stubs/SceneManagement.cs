// Stand-in for the Unity engine (headless): UnityEngine.SceneManagement over the scenes StandIn.Engine registers.
using StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Switches scene at the end of the current frame: destroys all but DontDestroyOnLoad roots, then builds the registered scene.</summary>
        public static void LoadScene(string sceneName)
        {
            World.RequestScene(sceneName, null);
        }

        /// <summary>Progress is 0.9 at once; the switch happens at a frame end once allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName, progress = 0.9f };
            World.RequestScene(sceneName, op);
            return op;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = World.activeScene };
        }
    }
}
