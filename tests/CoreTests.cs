/*
 * Runs TimedBehaviour timers on engine time and counts their callbacks. A RepeatingTimer fires
 * once per interval, stops while paused and resumes on a second start without being doubled. A
 * one-shot Timer may stop another timer from inside its own callback.
 */
using Core.Utilities;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>A TimedBehaviour whose timer calls the tests can make.</summary>
    public class TimerHost : TimedBehaviour
    {
        public void Begin(Timer timer) => StartTimer(timer);
        public void Pause(Timer timer) => PauseTimer(timer);
        public void Stop(Timer timer) => StopTimer(timer);
    }

    public class CoreTests
    {
        [Fact]
        public void TimedBehaviourRepeatsPausesResumesAndStops()
        {
            Play.Fresh();
            var host = new GameObject("Wave").AddComponent<TimerHost>();
            int spawns = 0;
            var repeating = new RepeatingTimer(1f, () => spawns++);
            host.Begin(repeating);
            // A 1 s interval over 3.1 s fires three times.
            Engine.Run(3.1f);
            Assert.Equal(3, spawns);

            host.Pause(repeating);
            Engine.Run(2f);
            Assert.Equal(3, spawns);

            host.Begin(repeating);
            host.Begin(repeating); // a running timer is not added twice
            // After the resume, one more second gives one more fire: 4.
            Engine.Run(1f);
            Assert.Equal(4, spawns);

            host.Stop(repeating);
            Engine.Run(2f);
            Assert.Equal(4, spawns);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TimedBehaviourStopsAOneShotTimerAndToleratesStopInCallback()
        {
            Play.Fresh();
            var host = new GameObject("Wave").AddComponent<TimerHost>();
            int once = 0, other = 0;
            var otherTimer = new RepeatingTimer(0.1f, () => other++);
            var oneShot = new Timer(0.5f, () => { once++; host.Stop(otherTimer); });
            host.Begin(oneShot);
            host.Begin(otherTimer);
            Engine.Run(2f);
            Assert.Equal(1, once);
            // The 0.1 s timer fires until the one-shot stops it at 0.5 s, so 4 or 5 times
            // depending on where frames fall.
            Assert.InRange(other, 4, 5);
            Assert.Empty(Engine.Errors);
        }
    }
}
