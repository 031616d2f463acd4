namespace TowerDefense.Level
{
    /// <summary>
    /// Intro, then Building, then SpawningEnemies; AllEnemiesSpawned is not yet a win, as enemies
    /// may remain before Win or Lose.
    /// </summary>
    public enum LevelState
    {
        // The level is displaying its intro.
        Intro,
        // The level is waiting for player to build towers.
        Building,
        // The level is actively spawning enemies.
        SpawningEnemies,
        // The level has finished spawning all of its enemies.
        AllEnemiesSpawned,
        // Player has failed.
        Lose,
        // Player has won (are all enemies defeated).
        Win,
    }
}
