#region Namespaces

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#endregion

namespace TowerDefense.UI
{
    /// <summary>
    /// Exit the application when clicked
    /// </summary>
    public class ExitButton : Button
    {
        #region Overrides of Selectable

        /// <summary>
        /// Replaces Button's click handling, so onClick listeners never fire.
        /// </summary>
        public override void OnPointerClick(PointerEventData eventData)
        {
            Application.Quit();
        }

        #endregion

        #region Overrides of MonoBehaviour

        protected override void Awake()
        {
            base.Awake();

            // Hidden only in play mode, so edit-mode Awake calls leave it visible in the editor.
            if (Application.isPlaying) gameObject.SetActive(false);
        }

        #endregion
    }
}
