/*
 * Parameterless predicate delegate; callers decide what a true result means.
 */
namespace TowerDefense.Affectors
{
    public delegate bool Filter();
}
