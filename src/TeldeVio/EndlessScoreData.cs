/*
 * Holds the endless-mode score along with its previous value and a seven-digit text form, all
 * updated together whenever CurrentSocre is set.
 */
using UnityEngine;

namespace TeldeVio
{
    public class EndlessScoreData
    {
        public static int PreScore => preScore;

        public static int CurrentSocre
        {
            get => currentScore;
            set
            {
                // Values are clamped to 0..9999999, so the padded text stays at seven digits: 42
                // becomes 0000042.
                if (value > 9999999)
                {
                    value = 9999999;
                }
                else if (value < 0)
                {
                    value = 0;
                }
                preScore = currentScore;
                currentScore = value;
                

                formatScore = currentScore.ToString().PadLeft(7, '0');
            }
        }

        public static string FormatScore => formatScore;
        
        private static int preScore;
        private static int currentScore;
        private static string formatScore = "0000000";
    }
}
