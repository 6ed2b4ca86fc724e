// Stand-in for the DOTween library: tweens that advance in the host's frames by Time.deltaTime, in
// the order they were made; each takes its start value on its first update and lands on its end.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal bool started;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback complete;

        internal Tween() { DOTween.tweens.Add(this); }

        internal virtual void Restart()
        {
            started = false;
            elapsed = 0;
        }

        /// <summary>Advances by dt; true when it has finished (a duration of 0 lands on the first update).</summary>
        internal virtual bool Step(float dt)
        {
            if (target is not null && !target) return true;
            if (!started)
            {
                started = true;
                begin();
            }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Mathf.Min(1, elapsed / duration);
            apply(t);
            if (t < 1) return false;
            complete?.Invoke();
            return true;
        }
    }

    public class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();
        int index, loops = 1;

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            parts.Add(t);
            return this;
        }

        /// <summary>-1 loops for ever.</summary>
        public Sequence SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        internal override bool Step(float dt)
        {
            // Only the current part advances in a step, so time a part overshoots is not carried
            // into the next, unlike DOTween, which plays a sequence along one timeline.
            if (parts.Count == 0 || !parts[index].Step(dt) || ++index < parts.Count) return false;
            index = 0;
            if (loops > 0 && --loops == 0)
            {
                complete?.Invoke();
                return true;
            }
            parts.ForEach(p => p.Restart());
            return false;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        public static void Clear() => tweens.Clear();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Float(null, duration, () => getter(), v => setter(v), endValue);

        internal static Tweener Float(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float end)
        {
            float from = 0;
            return new Tweener { target = target, duration = duration, begin = () => from = get(), apply = t => set(from + (end - from) * t) };
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            DOTween.Float(t, duration, () => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), endValue);

        public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
            DOTween.Float(t, duration, () => t.localScale.x, x => t.localScale = new Vector3(x, t.localScale.y, t.localScale.z), endValue);

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) =>
            DOTween.Float(g, duration, () => g.alpha, a => g.alpha = a, endValue);

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tweener { target = t, duration = duration, begin = () => from = t.position, apply = k => t.position = Vector3.Lerp(from, endValue, k) };
        }

        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut) =>
            t.DOShakePosition(duration, new Vector3(strength, strength, 0), vibrato, randomness, snapping, fadeOut);

        /// <summary>Shakes the local position back and forth vibrato times, ending where it started.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            // randomness and snapping are ignored: the shake is a fixed sine along strength,
            // unlike DOTween, which picks random directions.
            Vector3 from = default;
            return new Tweener
            {
                target = t,
                duration = duration,
                begin = () => from = t.localPosition,
                apply = k => t.localPosition = k >= 1 ? from : from + strength * (Mathf.Sin(k * vibrato * 6.2831855f) * (fadeOut ? 1 - k : 1)),
            };
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.complete = action;
            return t;
        }
    }
}
