// Stand-in for DOTween (DG.Tweening): tweens of a transform's scale and local position with the real
// ease curves and timing, sequences and delayed calls, advanced by the stand-in engine's frame loop.
// Not DOTween's code: only what this game and its host program call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { InQuart, OutQuart, OutExpo, InOutQuint }

    public class Tween
    {
        private readonly float duration;
        private readonly Action begin;
        private readonly Action<float> apply;
        /// <summary>
        /// Without SetEase a tween here runs linearly, unlike DOTween, whose default ease is
        /// OutQuad.
        /// </summary>
        private Func<float, float> curve = t => t;
        private TweenCallback onComplete;
        private bool started;
        private float elapsed;

        /// <summary>
        /// begin reads the start value when the tween starts playing; apply takes the eased progress.
        /// </summary>
        internal Tween(float duration, Action begin = null, Action<float> apply = null)
        {
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        public Tween SetEase(Ease ease)
        {
            curve = ease switch {
                Ease.InQuart => t => t * t * t * t,
                Ease.OutQuart => t => 1 - MathF.Pow(1 - t, 4),
                Ease.OutExpo => t => t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t),
                Ease.InOutQuint => t => t < 0.5f ? 16 * MathF.Pow(t, 5) : 1 - MathF.Pow(2 - 2 * t, 5) / 2,
                _ => throw new ArgumentOutOfRangeException(nameof(ease), ease, null)
            };
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>
        /// Returns the time left over once the tween has ended, or -1 while it still plays.
        /// </summary>
        internal virtual float Advance(float deltaTime)
        {
            if (!started)
            {
                started = true;
                begin?.Invoke();
            }
            elapsed += deltaTime;
            apply?.Invoke(curve(duration > 0 ? MathF.Min(elapsed / duration, 1) : 1));
            if (elapsed < duration)
            {
                return -1;
            }
            onComplete?.Invoke();
            return elapsed - duration;
        }
    }

    /// <summary>
    /// Plays its tweens and callbacks one after another.
    /// </summary>
    public class Sequence : Tween
    {
        private readonly Queue<Tween> steps = new Queue<Tween>();

        internal Sequence() : base(0) { }

        public Sequence Append(Tween tween)
        {
            DOTween.Playing.Remove(tween);
            steps.Enqueue(tween);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) { return Append(new Tween(0).OnComplete(callback)); }

        internal override float Advance(float deltaTime)
        {
            while (steps.Count > 0)
            {
                deltaTime = steps.Peek().Advance(deltaTime);
                if (deltaTime < 0)
                {
                    return -1;
                }
                steps.Dequeue();
            }
            return base.Advance(deltaTime);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> Playing = new List<Tween>();

        public static Sequence Sequence() { return Play(new Sequence()); }

        public static int TotalPlayingTweens() { return Playing.Count; }

        internal static T Play<T>(T tween) where T : Tween
        {
            Playing.Add(tween);
            return tween;
        }

        internal static Tween To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 startValue = default;
            return Play(new Tween(duration, () => startValue = getter(), t => setter(startValue + (endValue - startValue) * t)));
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in Playing.ToArray())
            {
                if (Playing.Contains(tween) && tween.Advance(deltaTime) >= 0)
                {
                    Playing.Remove(tween);
                }
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback) { return DOTween.Play(new Tween(delay).OnComplete(callback)); }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, value => target.localScale = value, endValue, duration);
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localPosition, value => target.localPosition = value, endValue, duration);
        }
    }
}
