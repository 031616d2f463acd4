using UnityEngine;

namespace Core.Input {
    /// <summary>
    /// Screen-space pointer state. Fields, not properties, so callers can write
    /// currentPosition.x in place.
    /// </summary>
    public abstract class PointerInfo {
        public Vector2 currentPosition;
        public Vector2 previousPosition;
        public Vector2 delta;
        public bool startedOverUI;
    }
}
