namespace TowerDefense.Towers.Projectiles
{
    /// <summary>
    /// Elf ids as plain ints, since the game passes them where an int elf id is expected.
    /// </summary>
    public static class ELFType
    {
        public const int WaterTower = 201;
    }
}
