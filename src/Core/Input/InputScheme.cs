using UnityEngine;

namespace Core.Input {
    /// <summary>
    /// A way of handling input that can be switched on and off. data is the other scheme in the
    /// switch, if any.
    /// </summary>
    public abstract class InputScheme : MonoBehaviour {
        public virtual void Activate(InputScheme data = null) {
            enabled = true;
        }

        public virtual void Deactivate(InputScheme data = null) {
            enabled = false;
        }
    }
}
