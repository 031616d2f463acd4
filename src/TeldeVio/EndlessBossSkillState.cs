/*
 * Lists five skill states numbered implicitly from zero, with Init as the default.
 */
namespace TeldeVio
{
    public enum EndlessBossSkillState
    {
        Init,
        Wait,
        FloatWord,
        PerformAction,
        ReleaseSkill
    }

}
