/*
 * Lists target kinds numbered zero to three; None is the default zero value.
 */
namespace TeldeVio
{
    public enum EndlessBossSkillUseTarget
    {
        None = 0,
        Tower = 1,
        Agent = 2,
        Tunel = 3
    }
}
