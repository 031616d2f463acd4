/*
 * Lists three spawn kinds numbered from zero, with Normal as the default.
 */
namespace TeldeVio
{
    public enum SpawnAgentType
    {
        Normal,
        BubbleBomb,
        WoodPile
    }
}
