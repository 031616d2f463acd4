/*
 * Moves the bar to a progress value. SetCtlProcess wraps a full charge back to 0 and jumps there
 * at once, after finishing any running tween; SetEnergyProgress can instead tween over 0.3 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace TeldeVio
{
    /// <summary>
    /// The energy gauge under an attack-row tower, charged from 0 to MaxProgress. The bar's Y
    /// scale is progress / MaxProgress.
    /// </summary>
    public class EnergyUICtl : MonoBehaviour
    {
        public static int MaxProgress { get; private set; } = 10;

        public Image ProgressImg;

        public int CurrentProgress { get; private set; } = 0;

        public int GetCtlProgress()
        {
            return CurrentProgress;
        }

        public void SetCtlProcess(int progress)
        {
            // A full charge shows as empty: 9 + 1 gives 10, which becomes 0.
            if (progress == MaxProgress)
            {
                progress = 0;
            }
            // Completes a running tween first, so its end scale cannot override the new value.
            ProgressImg.rectTransform.DOKill(true);
            SetEnergyProgress(progress, false);
        }

        public void SetEnergyProgress(int progress, bool ani)
        {
            // An unchanged value starts no tween.
            if (CurrentProgress == progress)
            {
                return;
            }
            CurrentProgress = progress;
            ProgressImg.rectTransform.DOScaleY(progress / (float)MaxProgress, ani ? 0.3f : 0);
        }
    }
}
