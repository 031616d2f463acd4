/*
 * Shows a floating counter over a BubbleBombAgent. Update moves it to the agent's screen position
 * every frame while Target is set, and SetRemainHitCount shows the remaining hit count, with
 * negative values shown as 0.
 */
using TMPro;
using TowerDefense.Agents;
using UnityEngine;

namespace TeldeVio
{
    public class BubbleBombBlood : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI bloodText;

        public BubbleBombAgent Target { get; set; }

        void Update()
        {
            if (Target != null)
            {
                SetPos();
            }
        }

        public void SetRemainHitCount(int count)
        {
            if (count < 0)
            {
                count = 0;
            }
            bloodText.text = string.Format("{0}", count);
        }

        public void ShowBlood()
        {
            gameObject.SetActive(true);
        }

        public void HideBlood()
        {
            gameObject.SetActive(false);
        }

        public void SetPos()
        {        
            // Looks up the camera by object name on every call, then converts the agent's world
            // position to screen space so the UI element follows it.
            var screenPos = GameObject.Find("SceneCamera3D").GetComponent<Camera>().WorldToScreenPoint(Target.position);
            transform.position = screenPos;
        }
    }
}
