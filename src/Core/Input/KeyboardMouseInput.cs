namespace Core.Input {
    /// <summary>
    /// Base of the keyboard and mouse scheme. It subscribes to nothing itself: subclasses hook their
    /// handlers to InputController in OnEnable and unhook them in OnDisable.
    /// </summary>
    public class KeyboardMouseInput : InputScheme {
        protected virtual void OnEnable() {
        }

        protected virtual void OnDisable() {
        }

        protected virtual void Update() {
        }

        protected virtual void OnDrag(PointerActionInfo pointer) {
        }
    }
}
