/*
 * Declares explicit values None through Bottom at three; None is zero and the default.
 */
namespace TeldeVio
{
    public enum EndlessBossSkillTunelType
    {
        None = 0,
        Top = 1,
        Center = 2,
        Bottom = 3
    }
}
