/*
 * Agent that pops into place by scaling up and then fires its damage-start callback, with
 * invincibility set in its configuration. Its Update, LateUpdate, path hooks and PlayDeath
 * overrides are empty. Callers control it through Reset and the normal and explode particle
 * helpers, each of which skips an unassigned system.
 */
using UnityEngine;
using DG.Tweening;
using Google.Protobuf.Collections;
using TeldeVio;

namespace TowerDefense.Agents
{
    public class BubbleBombAgent : Agent
    {
        public ParticleSystem NormalEffect;
        public ParticleSystem ExplodeEffect;

        public BubbleBombBlood Blood;


        protected override void PathUpdate()
        {
        }

        protected override void OnPartialPathUpdate()
        {
        }

        /// <summary>
        /// Re-enables movement and clears the death flag, leaving scale and effects as they are.
        /// </summary>
        public void Reset()
        {
            CanMove = true;
            bInDeathState = false;
        }

        public void PlayNormalEffect()
        {
            if (NormalEffect != null)
            {
                NormalEffect.Play();
            }
        }

        public void StopNormalEffect()
        {
            if (NormalEffect != null)
            {
                NormalEffect.Stop();
            }
        }

        public void PlayExplodeEffect()
        {
            if (ExplodeEffect != null)
            {
                ExplodeEffect.Play();
            }
        }

        public void StopExplodeEffect()
        {
            if (ExplodeEffect != null)
            {
                ExplodeEffect.Stop();
            }
        }

        /// <summary>
        /// A fixed value rather than anything read from ExplodeEffect.
        /// </summary>
        public float GetExplodeTime()
        {
            return 1.15f;
        }
        protected override void Update()
        {
        }

        protected override void LateUpdate()
        {
        }
        public override void Initialize()
        {
            configuration.bInvincible = true;
            // Saved before shrinking so the tween has the original scale to return to.
            mDefaultScale = transform.localScale;

            Sequence scaleSequence = DOTween.Sequence();
            // For example, a scale of 2 drops to 0.6 and then grows back to 2 over 0.3;
            // beDamageStart runs only after that tween ends.
            transform.localScale = transform.localScale * 0.3f;
            Tweener t = transform.DOScale(mDefaultScale, 0.3f);
            scaleSequence.Append(t);
            scaleSequence.AppendCallback(beDamageStart);
        }

        public override void PlayDeath()
        {
        }
    }
}
