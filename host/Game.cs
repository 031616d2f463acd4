using StandIn;

namespace Host
{
    /// <summary>Starts the game the way the engine does: a fresh world, the scenes and prefabs registered, the first scene loaded.</summary>
    public static class Game
    {
        public static void Boot(string scene)
        {
            Engine.Reset();
            Scenes.Register();
            Engine.LoadScene(scene);
            Engine.Step();
        }
    }
}
