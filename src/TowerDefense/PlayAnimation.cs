/*
 * Plays a named clip on the required Animation component, caching the component in Start; Play
 * also fetches it itself, so it works if called before Start.
 */
using UnityEngine;

namespace TowerDefense
{
    namespace UI
    {
        [RequireComponent(typeof(Animation))]
        public class PlayAnimation : MonoBehaviour
        {
            private Animation m_Animation;

            public void Play(string animationName)
            {
                if (m_Animation == null)
                {
                    m_Animation = GetComponent<Animation>();
                }
                m_Animation.Play(animationName);
            }

            private void Start()
            {
                m_Animation = GetComponent<Animation>();
            }
        }
    }
}
