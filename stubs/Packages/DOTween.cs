// Replacement for the DOTween package: sequences of local move and rotate tweens with delays, eases, loops and completion callbacks, advanced with the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public abstract class Tween
    {
        internal float delay, duration;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal Action onComplete;
        internal float elapsed;
        internal int loopsDone;
        internal bool complete, inSequence;

        internal abstract float Length { get; }
        internal abstract void Goto(float t);
        internal abstract bool TargetGone { get; }

        /// <summary>
        /// Moves the tween on by dt; returns the time left over once it has completed.
        /// </summary>
        internal float Advance(float dt)
        {
            if (complete) return dt;
            elapsed += dt;
            while (!complete && elapsed >= Length)
            {
                Goto(Length);
                loopsDone++;
                if (loops >= 0 && loopsDone >= loops)
                {
                    complete = true;
                    onComplete?.Invoke();
                    return elapsed - Length;
                }
                elapsed -= Length;
                Restart();
                if (Length <= 0) return 0;
            }
            if (!complete) Goto(elapsed);
            return 0;
        }

        internal virtual void Restart() { }
    }

    public class Tweener : Tween
    {
        readonly Transform target;
        readonly Func<Transform, Vector3> getter;
        readonly Action<Transform, Vector3> setter;
        readonly Vector3 end;
        Vector3 start;
        bool started;

        internal Tweener(Transform target, Vector3 end, float duration, Func<Transform, Vector3> getter, Action<Transform, Vector3> setter)
        {
            this.target = target;
            this.end = end;
            this.duration = duration;
            this.getter = getter;
            this.setter = setter;
        }

        internal override float Length { get { return delay + duration; } }
        internal override bool TargetGone { get { return target == null; } }

        internal override void Goto(float t)
        {
            if (t < delay || target == null) return;
            if (!started)
            {
                start = getter(target);
                started = true;
            }
            float p = duration <= 0 ? 1 : Mathf.Clamp01((t - delay) / duration);
            setter(target, Vector3.LerpUnclamped(start, end, Eased(p)));
        }

        float Eased(float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InSine: return 1 - (float)Math.Cos(p * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(p * Math.PI / 2);
                case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * p) - 1) / 2);
                case Ease.InQuad: return p * p;
                case Ease.InOutQuad: return p < 0.5f ? 2 * p * p : 1 - (-2 * p + 2) * (-2 * p + 2) / 2;
                default: return 1 - (1 - p) * (1 - p);
            }
        }

        internal override void Restart()
        {
            if (started) setter(target, start);
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();

        internal override float Length
        {
            get
            {
                float sum = 0;
                foreach (Tween t in items) sum += t.Length;
                return sum;
            }
        }

        internal override bool TargetGone { get { return items.Exists(t => t.TargetGone); } }

        public Sequence Append(Tween t)
        {
            t.inSequence = true;
            DOTween.active.Remove(t);
            items.Add(t);
            return this;
        }

        /// <summary>
        /// Only the parts' own delays and eases shape the timing here, so a delay or ease set on
        /// the Sequence itself is ignored. DOTween instead delays the whole sequence and eases its
        /// whole timeline.
        /// </summary>
        internal override void Goto(float t)
        {
            foreach (Tween item in items)
            {
                item.Goto(Mathf.Min(t, item.Length));
                t -= item.Length;
                if (t < 0) break;
            }
        }

        /// <summary>
        /// A restarting loop puts every part back at its start, last part first.
        /// </summary>
        internal override void Restart()
        {
            for (int i = items.Count - 1; i >= 0; i--) items[i].Restart();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static bool hooked;

        internal static T Add<T>(T t) where T : Tween
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.AfterUpdate += Update;
            }
            active.Add(t);
            return t;
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        static void Update()
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.TargetGone)
                {
                    active.Remove(t);
                    continue;
                }
                t.Advance(Time.deltaTime);
                if (t.complete) active.Remove(t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, endValue, duration, t => t.localPosition, (t, v) => t.localPosition = v));
        }

        /// <summary>
        /// Fast mode turns the shortest way to the end angles.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is unused, so every mode turns the shortest way, as Fast does.
            // DOTween turns past 360 degrees for FastBeyond360 and adds the angles for the
            // axis-add modes.
            return DOTween.Add(new Tweener(target, endValue, duration, t => Shortest(t.localEulerAngles, endValue), (t, v) => t.localEulerAngles = v));
        }

        static Vector3 Shortest(Vector3 from, Vector3 to)
        {
            return new Vector3(Near(from.x, to.x), Near(from.y, to.y), Near(from.z, to.z));
        }

        static float Near(float from, float to)
        {
            while (from - to > 180) from -= 360;
            while (to - from > 180) from += 360;
            return from;
        }
    }
}
