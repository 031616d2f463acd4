/*
 * Declares four arc-height options, numbered implicitly from zero, so UseHigh is the default.
 */
namespace ActionGameFramework.Projectiles {
    public enum BallisticArcHeight {
        UseHigh,
        UseLow,
        PreferHigh,
        PreferLow,
    }
}
