using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace TeldeVio
{
    /// <summary>
    /// The bullet gauge under an attack-row tower: the bullets left out of MaxBullet, shown as the
    /// bar's Y scale, and the crit bullets granted by the CritBulletAdd buff.
    /// </summary>
    public class BulletUICtl : MonoBehaviour
    {
        public static int MaxBullet { get; private set; } = 10;

        public Image ProgressImg;

        public int CurrentProgress { get; private set; } = 0;

        public int CritBulletNum { get; set; }

        public int GetCtlProgress()
        {
            return CurrentProgress;
        }

        public void SetCtlProcess(int progress)
        {
            CurrentProgress = progress;
            ProgressImg.rectTransform.DOKill(false);
            ProgressImg.rectTransform.DOScaleY(progress / (float)MaxBullet, 0);
        }

        public void ResetToMaxBullet()
        {
            SetCtlProcess(MaxBullet);
        }

        /// <summary>
        /// A shot takes a bullet; the last one fills the gauge again.
        /// </summary>
        public void Shoot()
        {
            SetCtlProcess(CurrentProgress > 1 ? CurrentProgress - 1 : MaxBullet);
        }

        /// <summary>
        /// Uses up a crit bullet, if one is left.
        /// </summary>
        public bool UseCritBullet()
        {
            if (CritBulletNum <= 0)
            {
                return false;
            }
            CritBulletNum--;
            return true;
        }
    }
}
