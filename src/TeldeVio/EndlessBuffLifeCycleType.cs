/*
 * Declares explicit values from zero to two; Always is zero and therefore the default.
 */
namespace TeldeVio
{
    public enum EndlessBuffLifeCycleType
    {
        Always = 0,
        Once = 1,
        LimitedWave = 2
    }
}
