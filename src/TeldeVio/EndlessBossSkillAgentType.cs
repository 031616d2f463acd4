/*
 * Declares two explicit values, None as zero and All as one.
 */
namespace TeldeVio
{
    public enum EndlessBossSkillAgentType
    {
        None = 0,
        All = 1
    }
}
