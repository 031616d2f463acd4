/*
 * Keeps a screen-space health bar over one agent. Assigning Target sizes the bar by the enemy's
 * data id, and Update places it above the agent's projected position each frame. OnHealthChanged
 * and OnDied are the health callbacks that move the fill and destroy the bar. Fill changes are
 * tweened through DOTween, and the running tween is kept so OnDied can kill it first.
 */
using DG.Tweening;
using TowerDefense.Agents;
using Core.Health;
using UnityEngine;
using UnityEngine.UI;

namespace TeldeVio
{
    public class AgentBlood : MonoBehaviour
    {
        private float offsetY = 50f;
        private float scale = 1f;

        private Agent target;

        public Agent Target
        {
            get { return target; }
            set
            {
                target = value;

                if (target != null)
                {
                    SetBase();
                }
            }
        }

        public Image BloodImg;

        private Tweener tween;

        /// <summary>
        /// Only ids 1 and 3 change offsetY, so id 2 and unknown ids keep the current value, which
        /// is 50 unless an earlier target changed it. The y scale is 0.7 whatever the id.
        /// </summary>
        private void SetBase()
        {
            if (Target != null)
            {
                if (Target.EnemyData != null)
                {
                    switch (Target.EnemyData.id)
                    {
                        case 1:
                            scale = 0.8f;
                            offsetY = 40f;
                            break;
                        case 2:
                            scale = 1f;
                            break;
                        case 3:
                            scale = 0.5f;
                            offsetY = 20f;
                            break;
                        default:
                            break;
                    }
                }

                transform.localScale = new Vector3(scale, 0.7f, scale);
            }
        }


        void Start()
        {
            BloodImg.fillAmount = 1;
        }

        void Update()
        {
            if (!gameObject.activeInHierarchy) return;

            // Projects the agent's world position through the camera named SceneCamera3D, then
            // lifts the bar by offsetY pixels so it sits above the agent.
            Vector3 screenPos = GameObject.Find("SceneCamera3D").GetComponent<Camera>().WorldToScreenPoint(Target.position);
            screenPos.y = screenPos.y + offsetY;
            transform.position = screenPos;
        }

        public void SetCurrentBlood(float value, bool useTween = true)
        {
            if (useTween)
            {
                tween = DOTween.To(() => BloodImg.fillAmount, (v) => BloodImg.fillAmount = v,
                    value, 0.3f);
            }
            else
                BloodImg.fillAmount = value;
        }

        public void OnDied(HealthChangeInfo info)
        {
            // Kills the fill tween without completing it, so the tween stops writing to the image
            // before the object is destroyed.
            tween?.Kill(false);
            if (gameObject != null)
            {
                Destroy(gameObject);
            }
        }

        public void OnHealthChanged(HealthChangeInfo info)
        {
            if (info.absHealthDifference > 0)
            {
                // A hidden bar comes back on any change that leaves health above 0.0001.
                if (!gameObject.activeInHierarchy && info.newHealth > 0.0001f)
                {
                    gameObject.SetActive(true);
                }

                // Fill is the health fraction, so 30 of 120 gives 0.25. Clamping keeps overheal or
                // negative health inside 0 to 1.
                float value = Mathf.Clamp01(info.newHealth / info.damageable.maxHealth);
                SetCurrentBlood(value);
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
