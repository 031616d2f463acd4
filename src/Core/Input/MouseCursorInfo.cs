namespace Core.Input {
    /// <summary>
    /// The cursor itself, pressed or not.
    /// </summary>
    public class MouseCursorInfo : PointerInfo {
    }
}
