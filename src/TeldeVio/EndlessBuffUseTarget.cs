/*
 * Starts at 1 with no zero member, so default() matches no named value.
 */
namespace TeldeVio
{
    public enum EndlessBuffUseTarget
    {
        All = 1,
        Element = 2,
        Designated = 3,
        SkillLevelUp = 4
    }
}
