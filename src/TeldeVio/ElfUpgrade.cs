/*
 * Runs a level-up panel. Start shows the UI mask and spawns the particle prefab under
 * "ParticleSystemObject". It then plays the first child's ParticleSystem and starts a looping
 * pulse on the continue text. Update keeps the light image spinning. OnClick undoes all of this
 * and broadcasts ElfUpgradePanelClosed. SetUpgradeLevel stores a level clamped to the valid range
 * for GetUpgradeLevel to return.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace TeldeVio
{
    public class ElfUpgrade : MonoBehaviour
    {
        [SerializeField]
        private Image lightImg;
        [SerializeField]
        private Text continueText;
        [SerializeField]
        private GameObject particlePrefab;
        /// <summary>
        /// The spawned particle instance lives outside this panel's hierarchy, so it is destroyed
        /// separately in OnClick.
        /// </summary>
        private GameObject particleObj;

        private int upgradeLevel;
        /// <summary>
        /// Holds whichever half of the text pulse is running, so that OnClick can kill the loop.
        /// </summary>
        private Tween hintTween;

        private float startAlpha = 0.3f;
        private Vector3 rotation = Vector3.forward;

        void Start()
        {
            Core.Utilities.Singleton<EndlessUIStart>.instance.ShowUIMask();
            particleObj = GameObject.Instantiate(particlePrefab);
            particleObj.transform.SetParent(GameObject.Find("ParticleSystemObject").transform, false);
            particleObj.transform.localPosition = new Vector3(0, 5.5f, 38.6f);
            particleObj.transform.localScale = new Vector3(2, 2, 2);
            var particle = particleObj.transform.GetChild(0).GetComponent<ParticleSystem>();
            if (particle)
            {
                particle.Play();
            }
            Tween1();
        }

        void Update()
        {
            // Rotates about the negative z axis at 10 degrees per second, independent of frame
            // rate.
            lightImg.transform.Rotate(-rotation * 10 * Time.deltaTime);
        }

        void Tween1()
        {
            continueText.color = new Color(1, 1, 1, startAlpha);
            // Fades the text from alpha 0.3 to 1 over 0.3 s, then hands off to Tween2. Tween2
            // waits 0.5 s, fades back over 0.6 s, and calls Tween1 again, which repeats until the
            // tween is killed.
            hintTween = DOTween.To(() => continueText.color, v => continueText.color = v, new Color(1, 1, 1, 1), 0.3f).SetEase(Ease.OutCubic).OnComplete(Tween2);
        }

        void Tween2()
        {
            hintTween = DOTween.To(() => continueText.color, v => continueText.color = v, new Color(1, 1, 1, startAlpha), 0.6f).SetDelay(0.5f).OnComplete(Tween1);
        }

        public void OnClick()
        {
            Core.Utilities.Singleton<EndlessUIStart>.instance.HideUIMask();
            // The tween is killed before the object is destroyed so the loop stops writing to
            // continueText.
            hintTween?.Kill();
            Destroy(gameObject);
            Destroy(particleObj);
            particleObj = null;
            EventCenter.Ins.BroadCast((int)EventType.ElfUpgradePanelClosed);
        }

        public void SetUpgradeLevel(int level)
        {
            // Clamps the level into 1..MaxTowerLevel. For example, 0 becomes 1 and anything above
            // the maximum becomes the maximum.
            if (level < 1)
            {
                level = 1;
            }
            else if (level >= ElfUpgradeData.MaxTowerLevel)
            {
                level = ElfUpgradeData.MaxTowerLevel;
            }
            upgradeLevel = level;
        }

        public int GetUpgradeLevel()
        {
            // If SetUpgradeLevel was never called, the stored value is still 0 and is reported as
            // 1.
            return upgradeLevel == 0 ? 1 : upgradeLevel;
        }
    }
}
