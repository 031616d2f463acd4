/*
 * Lists four line states numbered implicitly from zero; Wait is the default.
 */
namespace TeldeVio
{
    public enum EndlessWaveLineState
    {
        Wait,
        Spawning,
        SpawnCompleted,
        Destroyed
    }
}
