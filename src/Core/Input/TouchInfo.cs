/*
 * Pointer action info that adds the id of the touch it came from.
 */
namespace Core.Input {
    public class TouchInfo : PointerActionInfo {
        public int touchId;
    }
}
