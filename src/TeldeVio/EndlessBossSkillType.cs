/*
 * Lists skill kinds None through ShieldWall at four, with None as zero.
 */
namespace TeldeVio
{
    public enum EndlessBossSkillType
    {
        None = 0,
        BubbleBomb = 1,
        WoodPile = 2,
        BondageBubble = 3,
        ShieldWall = 4
    }

}
