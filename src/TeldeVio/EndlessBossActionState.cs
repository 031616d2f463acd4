/*
 * Lists four boss states numbered from zero; Standing is the default value.
 */
namespace TeldeVio
{
    public enum EndlessBossActionState
    {
        Standing,
        Summon,
        Death,
        Skill
    }
}
