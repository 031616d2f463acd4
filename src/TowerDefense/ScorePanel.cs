/*
 * Shows a star rating by putting the achieved sprite on the first images, one per point of score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace TowerDefense
{
    namespace UI
    {
        public class ScorePanel : MonoBehaviour
        {
            public Image[] starImages;
            public Sprite  achievedStarSprite;

            public void SetStars(int score)
            {
                if (score <= 0)
                    return;

                // Caps the count at the number of images: a score of 5 with 3 images fills all 3.
                // Images past the score keep their sprite.
                score = Mathf.Clamp(score, 0, starImages.Length);

                for (int i = 0; i < score; ++i)
                    starImages[i].sprite = achievedStarSprite;
            }
        }
    }
}
