/*
 * Declares five explicit values, None through MaxAttack at four; None is the default.
 */
namespace TeldeVio
{
    public enum EndlessBossSkillTowerType
    {
        None = 0,
        All = 1,
        Single = 2,
        Random = 3,
        MaxAttack = 4
    }
}
