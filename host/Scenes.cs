using StandIn;

namespace Host
{
    /// <summary>Every scene of the game by name, and the prefabs that Resources.Load asks for.</summary>
    public static class Scenes
    {
        public const string First = "Front";

        public static void Register()
        {
            Engine.RegisterScene(First, FrontScene.Build);
            Engine.RegisterScene("MainMenu", FrontScene.BuildMainMenu);
            Engine.RegisterScene("LoadingScene", FrontScene.BuildLoading);
            Engine.RegisterScene("Endless2D", Endless2DScene.Build);
            Engine.RegisterScene("GemBattle", GemBattleScene.Build);
            Endless2DScene.RegisterPrefabs();
            Endless2DScene.RegisterFinalPrefabs();
        }
    }
}
