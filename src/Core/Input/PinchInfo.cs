namespace Core.Input {
    /// <summary>
    /// The two touches that make up a pinch.
    /// </summary>
    public struct PinchInfo {
        /// <summary>
        /// Value type: copies are independent, so edits to a copy are lost.
        /// </summary>
        public TouchInfo touch1;
        public TouchInfo touch2;
    }
}
