/*
 * Declares two explicit values; None, at zero, is what default() returns.
 */
namespace TeldeVio
{
    public enum EndlessBossSkillAIType
    {
        None = 0,
        Normal = 1
    }
}
