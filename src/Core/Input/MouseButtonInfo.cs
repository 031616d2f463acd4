namespace Core.Input {
    /// <summary>
    /// A pressed mouse button; 0 is the left button.
    /// </summary>
    public class MouseButtonInfo : PointerActionInfo {
        public int mouseButtonId;
    }
}
