using System.Collections.Generic;
using Core.Economy;
using Core.Health;
using Core.Input;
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
        public void TimerFiresOnceElapsedAndKeepsFiringUntilReset()
        {
            Play.Fresh();
            int fired = 0;
            var timer = new Timer(1f, () => fired++);
            Assert.False(timer.Tick(0.6f));
            Assert.True(timer.Tick(0.6f));
            Assert.True(timer.Tick(0.1f));
            Assert.Equal(2, fired);
            timer.Reset();
            Assert.False(timer.Tick(0.5f));
            Assert.True(new Timer(0, null).Tick(0f));
            Assert.NotEqual(timer.timerID, new Timer(1f).timerID);
        }

        [Fact]
        public void TimedBehaviourRepeatsPausesResumesAndStops()
        {
            Play.Fresh();
            var host = new GameObject("Wave").AddComponent<TimerHost>();
            int spawns = 0;
            var repeating = new RepeatingTimer(1f, () => spawns++);
            host.Begin(repeating);
            Engine.Run(3.1f);
            Assert.Equal(3, spawns);

            host.Pause(repeating);
            Engine.Run(2f);
            Assert.Equal(3, spawns);

            host.Begin(repeating);
            host.Begin(repeating); // a running timer is not added twice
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
            Assert.InRange(other, 4, 5);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void CurrencyRefusesPurchasesItCannotAfford()
        {
            Play.Fresh();
            var currency = new Currency(100);
            int changes = 0;
            currency.currencyChanged += () => changes++;

            Assert.False(currency.TryPurchase(150));
            Assert.Equal(100, currency.currentCurrency);
            Assert.Equal(0, changes);

            Assert.True(currency.TryPurchase(100));
            Assert.Equal(0, currency.currentCurrency);
            Assert.Equal(100, currency.lastCurrency);
            Assert.False(currency.CanAfford(1));

            currency.AddCurrency(30);
            Assert.Equal(30, currency.currentCurrency);
            Assert.Equal(0, currency.lastCurrency);
            Assert.Equal(2, changes);
        }

        [Fact]
        public void DamageableDiesOnceAndIgnoresDamageWhileInvincible()
        {
            Play.Fresh();
            var target = new GameObject("Agent").AddComponent<DamageableBehaviour>();
            target.configuration.maxHealth = 100;
            target.configuration.SetHealth(100);
            var died = new List<HealthChangeInfo>();
            target.configuration.died += died.Add;

            target.configuration.bInvincible = true;
            target.TakeDamage(50, Vector3.zero, null);
            Assert.Equal(100, target.configuration.currentHealth);

            target.configuration.bInvincible = false;
            target.TakeDamage(60, Vector3.zero, null);
            Assert.Equal(40, target.configuration.currentHealth);
            target.TakeDamage(60, Vector3.zero, null);
            target.TakeDamage(60, Vector3.zero, null);
            Assert.Equal(0, target.configuration.currentHealth);
            Assert.True(target.isDead);
            Assert.Single(died);
            Assert.Equal(40, died[0].absHealthDifference);
        }

        [Fact]
        public void ShieldWallAbsorbsDamageFirstAndExpires()
        {
            Play.Fresh();
            var damageable = new Damageable { maxHealth = 200 };
            damageable.Init();
            damageable.AddShieldWall(100, 5);

            damageable.TakeDamage(60, null);
            Assert.Equal(200, damageable.currentHealth);
            damageable.TakeDamage(60, null);
            Assert.Equal(180, damageable.currentHealth);

            damageable.AddShieldWall(100, 5);
            Engine.Run(6f);
            damageable.TakeDamage(50, null);
            Assert.Equal(130, damageable.currentHealth);
        }

        static List<string> Gestures(InputController input)
        {
            var seen = new List<string>();
            input.pressed += p => seen.Add("pressed");
            input.tapped += p => seen.Add("tapped");
            input.startedDrag += p => seen.Add("startedDrag");
            input.dragged += p => seen.Add("dragged");
            input.released += p => seen.Add("released");
            return seen;
        }

        [Fact]
        public void InputControllerTellsATapFromADrag()
        {
            Play.Fresh();
            var input = new GameObject("Input").AddComponent<InputController>();
            var seen = Gestures(input);

            Engine.MousePosition = new Vector3(100, 100, 0);
            Engine.SetMouseButton(0, true);
            Engine.Step();
            Engine.MousePosition = new Vector3(103, 101, 0);
            Engine.Step();
            Engine.SetMouseButton(0, false);
            Engine.Step();
            Assert.Equal(new[] { "pressed", "tapped", "released" }, seen);

            seen.Clear();
            Engine.SetMouseButton(0, true);
            Engine.Step();
            for (int i = 1; i <= 4; i++)
            {
                Engine.MousePosition = new Vector3(103 + 30 * i, 101, 0);
                Engine.Step();
            }
            Engine.SetMouseButton(0, false);
            Engine.Step();
            Assert.Equal(new[] { "pressed", "startedDrag", "dragged", "dragged", "dragged", "released" }, seen);

            seen.Clear();
            Engine.SetMouseButton(0, true);
            Engine.Step();
            Engine.Run(1f);
            Engine.SetMouseButton(0, false);
            Engine.Step();
            Assert.Equal(new[] { "pressed", "released" }, seen);
            Assert.Equal(new Vector2(223, 101), input.basicMouseInfo.currentPosition);
            Assert.Empty(Engine.Errors);
        }
    }
}
