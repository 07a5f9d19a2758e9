// Stand-in for DOTween (DG.Tweening; not available here): small tweens and sequences, advanced by
// the stand-in engine's frame loop (EngineHost.Tickers, scaled time). A tween whose target is
// destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three of DOTween's eases exist here, with the same numbers as in DOTween's own Ease.
    /// </summary>
    public enum Ease { Linear = 1, OutQuad = 6, InOutQuad = 7 }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal UnityEngine.Object target;

        internal bool TargetDestroyed { get { return !(target is null) && target == null; } }

        // Moves the tween to local time t (0..duration).
        internal abstract void Goto(float t);

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InOutQuad: return p < 0.5f ? 2 * p * p : 1 - (2 - 2 * p) * (2 - 2 * p) / 2;
                default: return 1 - (1 - p) * (1 - p); // OutQuad, DOTween's default ease
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<Action<float>> startup;
        private Action<float> apply;

        // startup reads the start value when the tween begins and returns the setter for an eased 0..1 position.
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = Math.Max(0f, duration);
            this.startup = startup;
            DOTween.Add(this);
        }

        internal override void Goto(float t)
        {
            if (TargetDestroyed) return;
            if (apply == null) apply = startup();
            apply(Evaluate(ease, duration <= 0 ? 1 : Math.Min(1f, t / duration)));
        }
    }

    public sealed class Sequence : Tween
    {
        private class Entry { public float start; public Tween tween; public TweenCallback callback; public bool fired; }
        private readonly List<Entry> entries = new List<Entry>();

        internal Sequence() { ease = Ease.Linear; DOTween.Add(this); }

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            entries.Add(new Entry { start = duration, tween = t });
            duration += t.duration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += Math.Max(0f, interval);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            entries.Add(new Entry { start = duration, callback = callback });
            return this;
        }

        /// <summary>
        /// Nested tweens get the raw sequence time, so a sequence's own ease is never applied here,
        /// unlike DOTween, which eases the whole timeline when SetEase is called on a sequence.
        /// </summary>
        internal override void Goto(float t)
        {
            foreach (Entry e in entries.ToArray())
            {
                if (e.start > t) break;
                if (e.tween != null) e.tween.Goto(Math.Min(t - e.start, e.tween.duration));
                else if (!e.fired)
                {
                    e.fired = true;
                    try { e.callback?.Invoke(); }
                    catch (Exception ex) { EngineHost.Exceptions.Add(ex); Debug.LogException(ex); }
                }
            }
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Add(Tween t)
        {
            active.Add(t);
            EngineHost.Tickers -= Tick;
            EngineHost.Tickers += Tick;
            EngineHost.Resetting -= active.Clear;
            EngineHost.Resetting += active.Clear;
        }

        internal static void Remove(Tween t) { active.Remove(t); }

        private static void Tick(float deltaTime)
        {
            foreach (Tween t in active.ToArray())
            {
                if (!active.Contains(t)) continue;
                if (t.TargetDestroyed) { active.Remove(t); continue; }
                t.elapsed = Math.Min(t.duration, t.elapsed + deltaTime);
                t.Goto(t.elapsed);
                if (t.elapsed >= t.duration) active.Remove(t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }
}
