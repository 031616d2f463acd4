/*
 * Declares two fire-mode options; UseLaunchSpeed is zero and therefore the default.
 */
namespace ActionGameFramework.Projectiles {
    public enum BallisticFireMode {
        UseLaunchSpeed,
        UseLaunchAngle,
    }
}
