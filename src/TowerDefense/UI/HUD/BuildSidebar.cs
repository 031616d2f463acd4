using UnityEngine;

namespace TowerDefense.UI.HUD
{
    /// <summary>
    /// The build-phase sidebar; it hides once the waves start.
    /// </summary>
    public class BuildSidebar : MonoBehaviour
    {
        public void StartWaveButtonPressed()
        {
            gameObject.SetActive(false);
        }
    }
}
