using UnityEngine;

namespace TowerDefense.UI.HUD
{
    /// <summary>
    /// The panel with the details of the tower being placed.
    /// </summary>
    public class BuildInfoUI : MonoBehaviour
    {
        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
