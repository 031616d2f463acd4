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

            // Hidden on phones, where an app is left through the system; shown on PC and in the editor.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) gameObject.SetActive(false);
        }

        #endregion
    }
}
