namespace Core.Input {
    /// <summary>
    /// Mouse wheel zoom data.
    /// </summary>
    public struct WheelInfo {
        /// <summary>
        /// Passed by value, so a handler that changes zoomAmount does not affect the sender.
        /// </summary>
        public float zoomAmount;
    }
}
