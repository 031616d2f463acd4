using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace TeldeVio
{
    /// <summary>
    /// A copy of the chosen buff card that flies to Target (the buff preview button), then hides
    /// and goes back to where it started.
    /// </summary>
    public class BuffFly : MonoBehaviour
    {
        public Image Icon;
        public Image QualityImage;
        public Text Name;
        public Text Effect;
        public Transform Target;

        private float duration = 0.5f;

        public void SetIcon(Sprite sprite)
        {
            Icon.sprite = sprite;
        }

        public void SetQuality(Sprite sprite)
        {
            QualityImage.sprite = sprite;
        }

        public void SetName(string buffName)
        {
            Name.text = buffName;
        }

        public void SetEffect(string effect)
        {
            Effect.text = effect;
        }

        public void SetRare(Color color)
        {
            Name.color = color;
        }

        public void Fly()
        {
            Vector3 startPos = transform.position;
            transform.localScale = Vector3.one;
            gameObject.SetActive(true);
            transform.DOScale(0.2f, duration);
            transform.DOMove(Target.position, duration).OnComplete(() =>
            {
                gameObject.SetActive(false);
                transform.position = startPos;
            });
        }
    }
}
