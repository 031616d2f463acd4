/*
 * Runs a layered boss health bar built from two stacked fill images whose sprites cycle through 7
 * indexed colours under "UI/Endless/Blood/". InitHP sets the total, and SetCurrentHP tweens
 * HPImage2's fill toward the current/total ratio. When a layer is used up, SwitchHP advances the
 * colour index, swaps the two images' sibling order and references, and refills both. HPImage2
 * then shows the current colour and HPImage1 shows the next colour, or the "di" sprite on the last
 * layer. The class also shows the wave count and boss info text.
 */
using Core.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace TeldeVio
{
    public class EndlessBossHPManager : Singleton<EndlessBossHPManager>
    {
        public Image HPImage1;
        public Image HPImage2;
        public Image BossImage;
        public Sprite BaseBlood;
        private float totalHP;
        private float hp;

        private float TotalHP { get; set; }
        public float CurrentHP
        {
            get => hp;
            private set
            {
                hp = value;
                // Treats tiny leftovers as empty. For example, 0.000005 becomes 0.
                if (hp < 0.00001f)
                {
                    hp = 0;
                }
            }
        }

        string path = "UI/Endless/Blood/";
        float target;
        int index;
        int count = 7;
        public TextMeshProUGUI WaveNumText;
        public Text BossInfo;
        Sequence progressSequence;
        public Text HPInfoText;

        // Start is called before the first frame update
        void Start()
        {
            Init();
        }

        public void ShowHP()
        {
            gameObject.SetActive(true);
        }

        public void HideHP()
        {
            gameObject.SetActive(false);
        }

        public void SetCurrentHP(float hp)
        {
            CurrentHP = hp;
            // The ratio relies on TotalHP set by InitHP. For example, 250 of 1000 gives a fill of
            // 0.25, reached over 0.2 s.
            target = CurrentHP / TotalHP;
            HPInfoText.text = string.Format("HP：{0}/{1}", Mathf.Floor(CurrentHP), Mathf.Floor(TotalHP));
            DOTween.To(() => HPImage2.fillAmount, _ => HPImage2.fillAmount = _, target, 0.2f);
        }

        /// <summary>
        /// 进度条恢复
        /// </summary>
        void ResetProgress()
        {
            target = 1;
            HPImage1.fillAmount = 1;
            HPImage2.fillAmount = 1;
            // Keeps index within 0..6.
            index %= count;
        }

        public void SwitchHP(bool end = false)
        {
            HPImage2.fillAmount = 0;
            // Advances the colour. For example, index 6 wraps to 0.
            index = ++index % count;
            ChangeHPImageIndex();
            ResetProgress();
            SetHPColor(end);
        }

        public void Init()
        {
            index = 0;
            ResetProgress();
            SetHPColor();
        }

        public void InitHP(float totalHP)
        {
            CurrentHP = TotalHP = totalHP;
            HPInfoText.text = string.Format("HP：{0}/{1}", Mathf.Floor(CurrentHP), Mathf.Floor(TotalHP));
        }

        public void UpdateWave(int wave)
        {
            WaveNumText.text = string.Format("x{0}", wave);
            // A wave count of 0 plays the boss death sound.
            if (wave == 0)
            {
                // 播放boss死亡
                AudioSourceManager.Ins.Play(AudioEnum.BossDie);
            }
        }

        public void SetBossInfo(string info)
        {
            BossInfo.text = info;
        }

        void ChangeHPImageIndex()
        {
            // Swaps draw order and field references together, so the image just emptied becomes
            // HPImage1 and the other becomes HPImage2.
            int index1 = HPImage1.transform.GetSiblingIndex();
            int index2 = HPImage2.transform.GetSiblingIndex();
            HPImage1.transform.SetSiblingIndex(index2);
            HPImage2.transform.SetSiblingIndex(index1);
            // 交换图片对象
            Image tmp = HPImage1;
            HPImage1 = HPImage2;
            HPImage2 = tmp;
        }

        void SetHPColor(bool end = false)
        {
            if (end)
            {
                HPImage2.sprite = GetSprite(index);
                HPImage1.sprite = Resources.Load(path + "di", typeof(Sprite)) as Sprite;
            }
            else
            {
                HPImage2.sprite = GetSprite(index);
                // The image paired with HPImage2 uses the next colour. For example, index 6 pairs
                // with sprite 0.
                HPImage1.sprite = GetSprite((index + 1) % count);
            }
        }

        private Sprite GetSprite(int index)
        {
            return Resources.Load(string.Format("{0}{1}", path, index), typeof(Sprite)) as Sprite;
        }
    }
}
