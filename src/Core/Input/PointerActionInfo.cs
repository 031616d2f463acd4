using UnityEngine;

namespace Core.Input {
    /// <summary>
    /// A pressed pointer: where and when the press started, and whether it has become a drag.
    /// </summary>
    public class PointerActionInfo : PointerInfo {
        public Vector2 startPosition;
        public float startTime;
        public bool isDrag;
    }
}
