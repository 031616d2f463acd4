/*
 * Plays a one-shot game-over intro on Start. The background fades to black at two-thirds alpha
 * while four images bounce up to y 346, each starting 0.1 seconds after the previous one. When the
 * last image lands, the panel broadcasts GameOverEnd and destroys itself.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace TeldeVio
{
    public class GameOverPanel : MonoBehaviour
    {
        [SerializeField]
        private Image bg;

        [SerializeField]
        private List<Image> imgList;

        private float duration = 0.1f;

        void Start()
        {
            Sequence sequence = DOTween.Sequence();
            sequence.Append(DOTween.To(() => bg.color, (v) => bg.color = v,
                new Color(0f, 0f, 0f, 0.6666667f), 0.3f));
            sequence.Join(RiseImage(0));
            sequence.Join(RiseImage(1).SetDelay(1f * duration));
            sequence.Join(RiseImage(2).SetDelay(2f * duration));
            // imgList needs at least four entries. The fourth image finishes last, after its
            // 0.3-second delay plus 0.8 seconds of travel.
            sequence.Join(RiseImage(3).SetDelay(3f * duration).OnComplete(() =>
            {
                EventCenter.Ins.BroadCast((int)EventType.GameOverEnd);
                Destroy(gameObject);
            }));
        }

        private Tweener RiseImage(int index)
        {
            // Tweens only localPosition.y and rebuilds the vector each step, so x and z stay as
            // they are.
            return DOTween.To(() => imgList[index].transform.localPosition.y, (v) =>
            {
                Vector3 pos = imgList[index].transform.localPosition;
                pos.y = v;
                imgList[index].transform.localPosition = pos;
            }, 346f, 0.8f).SetEase(Ease.OutBounce);
        }
    }
}
