using UnityEngine;

namespace Core.Input {
    /// <summary>
    /// Uses the InputScheme on this object: activates it once found and deactivates the one it
    /// replaces. m_CurrentScheme stays null until then.
    /// </summary>
    public class InputSchemeSwitcher : MonoBehaviour {
        protected InputScheme m_CurrentScheme;

        protected virtual void Update() {
            InputScheme scheme = GetComponent<InputScheme>();
            if (scheme == null || scheme == m_CurrentScheme) {
                return;
            }
            if (m_CurrentScheme != null) {
                m_CurrentScheme.Deactivate(scheme);
            }
            scheme.Activate(m_CurrentScheme);
            m_CurrentScheme = scheme;
        }
    }
}
