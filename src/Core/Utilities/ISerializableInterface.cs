namespace Core.Utilities {
    /// <summary>
    /// Marker for interfaces that are referenced from serialized fields.
    /// </summary>
    public interface ISerializableInterface {
    }
}
