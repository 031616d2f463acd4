using UnityEngine;

namespace TowerDefense
{
    namespace UI
    {
        /// <summary>
        /// Play depends on the Animation component that this attribute guarantees.
        /// </summary>
        [RequireComponent(typeof(Animation))]
        public class PlayAnimation : MonoBehaviour
        {
            private Animation m_Animation;

            public void Play(string animationName)
            {
                m_Animation.Play(animationName);
            }

            private void Start()
            {
                // Play only works once Start has run and cached this component.
                m_Animation = GetComponent<Animation>();
            }
        }
    }
}
