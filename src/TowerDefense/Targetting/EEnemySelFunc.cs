namespace TowerDefense.Targetting
{
    /// <summary>
    /// The available targetter types.
    /// </summary>
    public enum EEnemySelFunc
    {
        /// <summary> It cannot find a target. </summary>
        NULL = 0,
        /// <summary> it will locate the nearest targets. </summary>
        Nearest,
        /// <summary> it will locate random targets. </summary>
        Random,
        /// <summary> it will locate the targets with the most health. </summary>
        MaxHp,
        /// <summary>One past the last element. This is not a targetter, it's used exclusively for looping and related checks.</summary>
        END
    }
}
