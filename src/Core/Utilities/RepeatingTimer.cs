using System;

namespace Core.Utilities {
    /// <summary>
    /// Calls the callback once per period and never reports done.
    /// </summary>
    public class RepeatingTimer : Timer {
        public RepeatingTimer(float time, Action onElapsed = null) : base(time, onElapsed) {
        }

        /// <summary>
        /// At most one call per Tick; the remainder is kept, so 0.3 left after a 1 s period starts
        /// the next one at 0.3.
        /// </summary>
        public override bool Tick(float deltaTime) {
            m_CurrentTime += deltaTime;
            if (m_CurrentTime >= m_Time) {
                m_CurrentTime = m_Time > 0 ? m_CurrentTime % m_Time : 0;
                FireEvent();
            }
            return false;
        }
    }
}
