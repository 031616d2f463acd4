/*
 * Declares two tower states; Standing is zero and therefore the default value.
 */
namespace TeldeVio
{
    public enum TowerActionState
    {
        Standing,
        Attack
    }
}
