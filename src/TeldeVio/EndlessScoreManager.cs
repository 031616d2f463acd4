using Core.Utilities;
using DG.Tweening;
using UnityEngine.UI;

namespace TeldeVio
{
    /// <summary>
    /// Keeps the run's score in EndlessScoreData and shows it as seven digits.
    /// </summary>
    public class EndlessScoreManager : Singleton<EndlessScoreManager>
    {
        public Text ScoreText;

        void Start()
        {
            // EndlessScoreData is static, so each run starts it again from 0.
            EndlessScoreData.CurrentSocre = 0;
            ShowScore();
        }

        /// <summary>
        /// The shown score counts up from the old value.
        /// </summary>
        public void AddScore(int score)
        {
            EndlessScoreData.CurrentSocre += score;
            DOTween.To(v => ScoreText.text = ((int)v).ToString().PadLeft(7, '0'),
                EndlessScoreData.PreScore, EndlessScoreData.CurrentSocre, 0.5f);
        }

        public void ShowScore()
        {
            ScoreText.text = EndlessScoreData.FormatScore;
        }
    }
}
