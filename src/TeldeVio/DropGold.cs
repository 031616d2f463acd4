/*
 * Shows a dropped amount as "+N" text, and does nothing if no text component is assigned.
 */
using TMPro;
using UnityEngine;

namespace TeldeVio
{
    public class DropGold : MonoBehaviour
    {
        public TextMeshProUGUI GoldText;

        public void SetDrop(int drop)
        {
            if (GoldText == null)
            {
                return;
            }
            GoldText.text = string.Format("+{0}", drop);
        }
    }
}
