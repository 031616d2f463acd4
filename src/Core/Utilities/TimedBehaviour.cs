using System.Collections.Generic;
using UnityEngine;

namespace Core.Utilities {
    /// <summary>
    /// Ticks its running timers each frame; a timer whose Tick returns true is stopped.
    /// </summary>
    public abstract class TimedBehaviour : MonoBehaviour {
        readonly List<Timer> m_ActiveTimers = new List<Timer>();

        /// <summary>
        /// Starts or resumes a timer; a running one is not added twice.
        /// </summary>
        protected void StartTimer(Timer timer) {
            if (!m_ActiveTimers.Contains(timer)) {
                m_ActiveTimers.Add(timer);
            }
        }

        /// <summary>
        /// Removes the timer but keeps its elapsed time, so StartTimer resumes it.
        /// </summary>
        protected void PauseTimer(Timer timer) {
            m_ActiveTimers.Remove(timer);
        }

        protected void StopTimer(Timer timer) {
            if (timer == null) {
                return;
            }
            timer.Reset();
            m_ActiveTimers.Remove(timer);
        }

        /// <summary>
        /// Ticks a copy of the list, since a callback may stop or start timers.
        /// </summary>
        protected virtual void Update() {
            Timer[] timers = m_ActiveTimers.ToArray();
            for (int i = 0; i < timers.Length; i++) {
                if (m_ActiveTimers.Contains(timers[i]) && timers[i].Tick(Time.deltaTime)) {
                    StopTimer(timers[i]);
                }
            }
        }
    }
}
