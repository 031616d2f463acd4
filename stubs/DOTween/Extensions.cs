// Stand-in for DG.Tweening (headless): Ease curves, settings, sequence building and the shortcut/UI tween extensions.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only the curve eases are defined here; DOTween's Ease also has Unset, the Flash family and
    /// internal values.
    /// </summary>
    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce
    }

    internal static class Eases
    {
        internal static float Evaluate(Ease e, float t)
        {
            const float c1 = 1.70158f, c2 = c1 * 1.525f, c3 = c1 + 1f, c4 = 2f * Mathf.PI / 3f, c5 = 2f * Mathf.PI / 4.5f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                case Ease.InQuad: return In(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
                case Ease.InOutExpo: return t <= 0f ? 0f : t >= 1f ? 1f : t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
                case Ease.InCirc: return 1f - Mathf.Sqrt(1f - t * t);
                case Ease.OutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc: return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - Mathf.Pow(-2f * t + 2f, 2f)) + 1f) / 2f;
                case Ease.InElastic: return t <= 0f ? 0f : t >= 1f ? 1f : -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((t * 10f - 10.75f) * c4);
                case Ease.OutElastic: return t <= 0f ? 0f : t >= 1f ? 1f : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * c4) + 1f;
                case Ease.InOutElastic:
                    return t <= 0f ? 0f : t >= 1f ? 1f : t < 0.5f
                        ? -(Mathf.Pow(2f, 20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * c5)) / 2f
                        : Mathf.Pow(2f, -20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * c5) / 2f + 1f;
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: return 1f + c3 * Mathf.Pow(t - 1f, 3f) + c1 * Mathf.Pow(t - 1f, 2f);
                case Ease.InOutBack:
                    return t < 0.5f
                        ? Mathf.Pow(2f * t, 2f) * ((c2 + 1f) * 2f * t - c2) / 2f
                        : (Mathf.Pow(2f * t - 2f, 2f) * ((c2 + 1f) * (t * 2f - 2f) + c2) + 2f) / 2f;
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
                default: return Out(t, 2);
            }
        }

        private static float In(float t, int p) => Mathf.Pow(t, p);
        private static float Out(float t, int p) => 1f - Mathf.Pow(1f - t, p);
        private static float InOut(float t, int p) => t < 0.5f ? Mathf.Pow(2f, p - 1) * Mathf.Pow(t, p) : 1f - Mathf.Pow(-2f * t + 2f, p) / 2f;

        private static float OutBounce(float t)
        {
            const float n1 = 7.5625f, d1 = 2.75f;
            if (t < 1f / d1)
            {
                return n1 * t * t;
            }
            if (t < 2f / d1)
            {
                return n1 * (t -= 1.5f / d1) * t + 0.75f;
            }
            if (t < 2.5f / d1)
            {
                return n1 * (t -= 2.25f / d1) * t + 0.9375f;
            }
            return n1 * (t -= 2.625f / d1) * t + 0.984375f;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>-1 loops forever (until killed).</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.end, t, null);
            return s;
        }

        /// <summary>Starts t together with the tween added last.</summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Add(s.lastInsert, t, null);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.end += interval;
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.Add(s.end, null, callback);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            t.DoKill(complete);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here and in the other snapping overloads below, so values stay
        /// fractional; DOTween rounds the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.position, v => target.position = v, endValue, duration, Vector3.LerpUnclamped, target);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, 0, endValue, duration, () => target.position, v => target.position = v);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, 1, endValue, duration, () => target.position, v => target.position = v);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, 2, endValue, duration, () => target.position, v => target.position = v);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(() => target.localScale, v => target.localScale = v, endValue, duration, Vector3.LerpUnclamped, target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Axis(target, 0, endValue, duration, () => target.localScale, v => target.localScale = v);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Axis(target, 1, endValue, duration, () => target.localScale, v => target.localScale = v);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.Make(() => target.color, c => target.color = c, endValue, duration, DOTween.LerpColor, target);
        }

        /// <summary>Random offsets of the camera's local position, fading out; it ends where it started.</summary>
        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Transform t = target.transform;
            return Shake(target, duration, strength, vibrato, fadeOut, () => t.localPosition, v => t.localPosition = v);
        }

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return Shake(target, duration, strength, vibrato, fadeOut, () => target.localScale, v => target.localScale = v);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static int DOKill(this Material target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        private static Tweener Axis(object target, int axis, float endValue, float duration, Func<Vector3> get, Action<Vector3> set)
        {
            return DOTween.Make(() => get()[axis], f =>
            {
                Vector3 v = get();
                v[axis] = f;
                set(v);
            }, endValue, duration, (a, b, t) => a + (b - a) * t, target);
        }

        private static Tweener Shake(object target, float duration, float strength, int vibrato, bool fadeOut, Func<Vector3> get, Action<Vector3> set)
        {
            Vector3 start = default;
            // vibrato and randomness change nothing in this stub: every render sets a new offset
            // in a random direction from a generator seeded with 0, so the shake is the same on
            // every run; in DOTween they set how many shakes there are and how far their
            // directions vary.
            var rng = new System.Random(0);
            var tw = DOTween.Register(new Tweener { duration = duration, target = target, ease = Ease.Linear });
            tw.capture = () => start = get();
            tw.apply = t =>
            {
                if (t >= 1f)
                {
                    set(start);
                    return;
                }
                var dir = new Vector3((float)rng.NextDouble() * 2f - 1f, (float)rng.NextDouble() * 2f - 1f, (float)rng.NextDouble() * 2f - 1f);
                set(start + dir * (strength * (fadeOut ? 1f - t : 1f)));
            };
            return tw;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOColor((Graphic)target, endValue, duration);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Make(() => target.color, c => target.color = c, endValue, duration, DOTween.LerpColor, target);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration, (a, b, t) => a + (b - a) * t, target);
        }

        /// <summary>Types endValue out letter by letter.</summary>
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            // richTextEnabled, scrambleMode and scrambleChars are ignored here, so tags are typed
            // out like other letters and no scrambled characters are shown, unlike DOTween, which
            // honours these options.
            var tw = DOTween.Register(new Tweener { duration = duration, target = target, ease = Ease.Linear });
            tw.apply = t => target.text = endValue.Substring(0, Mathf.Clamp(Mathf.RoundToInt(endValue.Length * t), 0, endValue.Length));
            return tw;
        }

        private static Tweener Fade(Graphic target, float endValue, float duration)
        {
            return DOTween.Make(() => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, (a, b, t) => a + (b - a) * t, target);
        }
    }
}
