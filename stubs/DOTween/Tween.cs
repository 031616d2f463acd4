// Stand-in for DG.Tweening (headless): Tween, Tweener, Sequence and DOTween, advancing on the engine's scaled clock.
using System;
using System.Collections.Generic;
using StandIn;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();

    /// <summary>
    /// Only Verbose exists here; DOTween also has Default and ErrorsOnly.
    /// </summary>
    public enum LogBehaviour
    {
        Verbose
    }

    /// <summary>
    /// Only None exists here; DOTween also offers scramble sets such as All, Uppercase, Lowercase,
    /// Numerals and Custom.
    /// </summary>
    public enum ScrambleMode
    {
        None
    }

    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    /// <summary>Base of Tweener and Sequence: delay, loops, ease, OnComplete; Goto(position) renders the state at that time since start.</summary>
    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool isSequenced;
        internal bool killed;
        internal bool completed;
        internal bool started;
        internal float position;

        internal abstract float Duration { get; }

        internal float FullDuration => delay + Duration * Math.Max(1, loops);

        internal void Goto(float p)
        {
            if (completed || killed)
            {
                return;
            }
            float prevLocal = position - delay;
            position = p;
            float local = p - delay;
            if (local < 0f)
            {
                return;
            }
            if (!started)
            {
                started = true;
                prevLocal = 0f;
                OnStart();
            }
            float d = Duration;
            if (d <= 0f || (loops != -1 && local >= d * Math.Max(1, loops)))
            {
                RenderEnd();
                completed = true;
                DOTween.Call(onComplete);
                return;
            }
            Render(Math.Max(0f, prevLocal), local, d);
        }

        internal virtual void Rewind()
        {
            position = 0f;
            completed = false;
        }

        internal void DoKill(bool complete)
        {
            if (complete && loops != -1)
            {
                Goto(FullDuration);
            }
            killed = true;
        }

        internal abstract void OnStart();
        internal abstract void Render(float fromLocal, float toLocal, float loopDuration);
        internal abstract void RenderEnd();
    }

    /// <summary>A value tween through an apply(eased t) closure; start values are captured when it starts (after its delay).</summary>
    public sealed class Tweener : Tween
    {
        internal float duration;
        internal Action capture;
        internal Action<float> apply;

        internal override float Duration => duration;

        internal override void OnStart()
        {
            capture?.Invoke();
        }

        internal override void Render(float fromLocal, float toLocal, float d)
        {
            int k = (int)(toLocal / d);
            float t = (toLocal - k * d) / d;
            apply(Eases.Evaluate(ease, t));
        }

        internal override void RenderEnd()
        {
            apply(Eases.Evaluate(ease, 1f));
        }

        internal override void Rewind()
        {
            base.Rewind();
            if (started)
            {
                apply(Eases.Evaluate(ease, 0f));
            }
        }
    }

    /// <summary>Nested tweens and callbacks placed on a timeline; loops restart the timeline.</summary>
    public sealed class Sequence : Tween
    {
        internal sealed class Item
        {
            internal float at;
            internal Tween tween;
            internal TweenCallback callback;
            internal bool fired;
        }

        internal readonly List<Item> items = new List<Item>();
        internal float lastInsert;
        internal float end;

        internal Sequence()
        {
            // A sequence's ease is never read in this stub, because Render places items by raw
            // time, so SetEase on a Sequence has no effect; DOTween eases the whole sequence
            // timeline.
            ease = Ease.Linear;
        }

        internal override float Duration => end;

        internal void Add(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                if (tween.killed || tween.isSequenced)
                {
                    return;
                }
                tween.isSequenced = true;
                lastInsert = at;
                end = Math.Max(end, at + tween.FullDuration);
            }
            items.Add(new Item { at = at, tween = tween, callback = callback });
        }

        internal override void OnStart()
        {
        }

        internal override void Render(float fromLocal, float toLocal, float d)
        {
            int from = (int)(fromLocal / d), to = (int)(toLocal / d);
            if (to - from > 2)
            {
                from = to - 1;
                RewindItems();
            }
            for (int k = from; k < to; k++)
            {
                RenderUpTo(d);
                RewindItems();
            }
            RenderUpTo(toLocal - to * d);
        }

        internal override void RenderEnd()
        {
            RenderUpTo(float.MaxValue);
        }

        private void RenderUpTo(float x)
        {
            foreach (Item item in items)
            {
                if (killed)
                {
                    return;
                }
                if (x < item.at)
                {
                    continue;
                }
                if (item.callback != null && !item.fired)
                {
                    item.fired = true;
                    DOTween.Call(item.callback);
                }
                else if (item.tween != null && !DOTween.TargetGone(item.tween))
                {
                    item.tween.Goto(x == float.MaxValue ? item.tween.FullDuration : x - item.at);
                }
            }
        }

        private void RewindItems()
        {
            foreach (Item item in items)
            {
                item.fired = false;
                item.tween?.Rewind();
            }
        }

        internal override void Rewind()
        {
            base.Rewind();
            RewindItems();
        }
    }

    public static class DOTween
    {
        private sealed class Initializer : IDOTweenInit
        {
            public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity) => this;
        }

        internal static readonly List<Tween> active = new List<Tween>();

        /// <summary>
        /// All arguments are ignored and nothing is set up, so tweens run with or without this
        /// call; in DOTween it applies the recycling, safe-mode and logging settings, and
        /// SetCapacity reserves room for tweens, which here returns at once.
        /// </summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            return new Initializer();
        }

        public static Sequence Sequence()
        {
            return Register(new Sequence());
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, null);
        }

        public static Tweener To(DOGetter<UnityEngine.Vector3> getter, DOSetter<UnityEngine.Vector3> setter, UnityEngine.Vector3 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, UnityEngine.Vector3.LerpUnclamped, null);
        }

        public static Tweener To(DOGetter<UnityEngine.Color> getter, DOSetter<UnityEngine.Color> setter, UnityEngine.Color endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, LerpColor, null);
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Make(() => startValue, setter, endValue, duration, (a, b, t) => a + (b - a) * t, null);
        }

        /// <summary>Kills every tween without completing it or firing callbacks.</summary>
        public static void Clear(bool destroy = false)
        {
            // destroy is ignored here; in DOTween, destroy set to true also destroys its engine
            // object and resets its initialization.
            foreach (Tween t in active)
            {
                t.killed = true;
            }
            active.Clear();
        }

        internal static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in active.ToArray())
            {
                if (!t.killed && !t.isSequenced && ReferenceEquals(t.target, targetOrId))
                {
                    t.DoKill(complete);
                    n++;
                }
            }
            return n;
        }

        internal static UnityEngine.Color LerpColor(UnityEngine.Color a, UnityEngine.Color b, float t)
        {
            return new UnityEngine.Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, object target)
        {
            T start = default;
            var tw = new Tweener { duration = duration, target = target };
            tw.capture = () => start = getter();
            tw.apply = t => setter(lerp(start, endValue, t));
            return Register(tw);
        }

        internal static T Register<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }

        internal static bool TargetGone(Tween t)
        {
            return t.target is UnityEngine.Object o && o == null;
        }

        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                World.LogException(e);
            }
        }

        /// <summary>Advances every top-level tween; a tween whose target was destroyed is killed silently.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.killed || t.isSequenced)
                {
                    continue;
                }
                if (TargetGone(t))
                {
                    t.killed = true;
                    continue;
                }
                try
                {
                    t.Goto(t.position + deltaTime);
                }
                catch (Exception e)
                {
                    t.killed = true;
                    World.LogException(e);
                }
            }
            active.RemoveAll(t => t.killed || t.completed || t.isSequenced);
        }
    }
}
