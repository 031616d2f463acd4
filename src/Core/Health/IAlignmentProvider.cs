using Core.Utilities;

namespace Core.Health {
    /// <summary>
    /// Nothing here requires CanHarm to be symmetric, so always ask it from the attacker's side.
    /// </summary>
    public interface IAlignmentProvider : ISerializableInterface{
        /// <summary>
        /// Asks IAlignmentProvider whether it can harm a target which also has an IAlignmentProvider.
        /// </summary>
        /// <param name="other">IAlignmentProvider of the target.</param>
        /// <returns>True if this IAlignmentProvider can inflict damage on the other IAlignmentProvider.</returns>
        bool CanHarm(IAlignmentProvider other);
    }
}
