#region Namespaces

using System;
using UnityEngine;

#endregion

namespace TowerDefense.UI
{
    /// <summary>
    /// Regularly plays a particle system (if there is no current effect playing). This is a separated script instead
    /// of using a looping particle effects to avoid stopping a MP effect that is currently playing.
    /// </summary>
    public class IntervalParticleSystemPlayer : MonoBehaviour
    {
        #region Public fields

        public ParticleSystem particleSystemToPlay;
        /// <summary>
        /// Seconds between plays. Zero or less makes Play run on every frame.
        /// </summary>
        public float interval;

        #endregion

        #region Protected fields

        protected DateTime m_NextPlayTime;

        #endregion

        #region Private methods

        private void Start()
        {
            // The first play waits one full interval. Wall-clock time keeps counting when
            // Time.timeScale is 0.
            m_NextPlayTime = DateTime.Now.AddSeconds(interval);
        }


        private void Update()
        {
            if (particleSystemToPlay != null && m_NextPlayTime <= DateTime.Now)
            {
                particleSystemToPlay.Play();
                // Measured from now rather than from the due time, so a late frame pushes back
                // every later play.
                m_NextPlayTime = DateTime.Now.AddSeconds(interval);
            }
        }

        #endregion
    }
}
