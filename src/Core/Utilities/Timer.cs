using System;

namespace Core.Utilities {
    /// <summary>
    /// Counts up to a set time. Once elapsed, every Tick calls the callback and returns true until
    /// Reset.
    /// </summary>
    public class Timer {
        static int s_NextTimerID;

        readonly Action m_Callback;
        protected float m_Time;
        protected float m_CurrentTime;

        /// <summary>
        /// Unique per timer, from a counter shared by all timers.
        /// </summary>
        public int timerID { get; private set; }

        public Timer(float newTime, Action onElapsed = null) {
            SetTime(newTime);
            m_Callback = onElapsed;
            timerID = ++s_NextTimerID;
        }

        public virtual bool Tick(float deltaTime) {
            m_CurrentTime += deltaTime;
            if (m_CurrentTime >= m_Time) {
                FireEvent();
                return true;
            }
            return false;
        }

        public void Reset() {
            m_CurrentTime = 0;
        }

        /// <summary>
        /// Changes the period and keeps the elapsed time.
        /// </summary>
        public void SetTime(float newTime) {
            m_Time = newTime;
        }

        protected void FireEvent() {
            if (m_Callback != null) {
                m_Callback();
            }
        }
    }
}
