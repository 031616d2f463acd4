/*
 * Ends the level intro after a fixed time. Awake creates a Timer of time seconds, so later changes
 * to time have no effect. Update ticks it each frame and drops it once Tick returns true.
 */
#region --- Using directives ---

using Core.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

#endregion


namespace TowerDefense.Level
{
    public class TimedLevelIntro : LevelIntro
    {
        public float time = 5.0f;

        protected Timer m_Timer;

        protected void Awake()
        {
            m_Timer = new Timer(time, SafelyCallIntroCompleted);
        }

        protected void Update()
        {
            if (m_Timer != null && m_Timer.Tick(Time.deltaTime))
                m_Timer = null;
        }
    }

}
