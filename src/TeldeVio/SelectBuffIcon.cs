/*
 * Shows one selectable buff card. Setters fill its icon, quality frame, name, effect text and
 * rarity colour, and SetState animates selection. OnClick reports the card's Index through
 * OnSelectBuffCompleted. Fly copies the card's current visuals onto a BuffFly and starts it, so
 * the setters must run first. The particle effect's parent is found in Start and switched on or
 * off with the selection.
 */
using System;
using DG.Tweening;
using Google.Protobuf.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace TeldeVio
{
    public class SelectBuffIcon : MonoBehaviour
    {
        private string iconPath = "UI/Endless/BuffIcon/";
        private string qualityPath = "UI/Endless/BuffQuality/";
        public Image Icon;
        public Image BorderImage;
        public Image QualityImage;
        public Text Name;
        public Text Effect;
        public int Index;
        public event Action<int> OnSelectBuffCompleted;

        public bool IsSelected { get; set; }

        public ParticleSystem myPS;

        private GameObject psParent;
        public BuffFly buffFly;

        private bool isGold;

        void Start()
        {
            if (psParent == null && myPS != null)
            {
                psParent = myPS.transform.parent.gameObject;
            }
        }

        public void OnClick()
        {
            // Gold cards, flagged through SetIsGold, play a different click sound.
            if (isGold)
                AudioSourceManager.Ins.Play(AudioEnum.Gold);
            else
                AudioSourceManager.Ins.Play(AudioEnum.UI);
            OnSelectBuffCompleted?.Invoke(Index);
        }

        public void Fly()
        {
            if (buffFly != null)
            {
                buffFly.SetIcon(Icon.sprite);
                buffFly.SetQuality(QualityImage.sprite);
                buffFly.SetName(Name.text);
                buffFly.SetEffect(Effect.text);
                buffFly.SetRare(Name.color);

                buffFly.Fly();
            }
        }

        public void SetIcon(int resId)
        {
            // Sprites load from Resources by path plus id, so resId 12 reads
            // UI/Endless/BuffIcon/12. A missing asset leaves the sprite null.
            Icon.sprite =
                Resources.Load($"{iconPath}{resId}", typeof(Sprite)) as Sprite;
        }

        public void SetQuality(int quality)
        {
            QualityImage.sprite =
                Resources.Load($"{qualityPath}{quality}", typeof(Sprite)) as Sprite;
        }

        public void SetName(string buffName)
        {
            Name.text = buffName;
        }

        public void SetEffect(string effect)
        {
            Effect.text = effect;
        }

        public void SetRare(int rare)
        {
            Name.color = EndlessBuffData.GetColorByRare(rare);
        }

        public void SetIsGold(bool isGold)
        {
            this.isGold = isGold;
        }

        public void SetState(bool selected)
        {
            // Repeated calls with the same state return early, so the tween and particles are not
            // restarted.
            if (selected == IsSelected) return;

            IsSelected = selected;
            BorderImage.gameObject.SetActive(selected);

            if (selected)
            {
                // Selected cards grow to full size and unselected ones shrink to 0.87, both over
                // 0.15 seconds.
                DOTween.To(() => transform.localScale, (v) => transform.localScale = v, new Vector3(1f, 1f, 1f),
                    0.15f);

                // Relies on psParent, which Start takes from myPS's parent object.
                if (!psParent.activeSelf)
                {
                    psParent.SetActive(true);
                }
                myPS?.Play();
            }
            else
            {
                DOTween.To(() => transform.localScale, (v) => transform.localScale = v, new Vector3(0.87f, 0.87f, 0.87f),
                    0.15f);
                myPS?.Stop();

                if (psParent.activeSelf)
                {
                    psParent.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Returns to the unselected look instantly, without a tween and without touching the
        /// particles.
        /// </summary>
        public void Reset()
        {
            IsSelected = false;
            BorderImage.gameObject.SetActive(false);
            transform.localScale = new Vector3(0.87f, 0.87f, 0.87f);
        }
    }
}
