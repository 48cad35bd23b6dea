// Stand-in for DOTween (DG.Tweening): tweens, sequences and the manager that moves them once a frame
// on UnityEngine.Engine.OnFrame. Tweeners use DOTween's default ease, OutQuad; a Sequence's own
// timeline is linear. As in DOTween, a tween plays as soon as it is made, takes its start value on
// its first update (for a tween inside a Sequence: when the Sequence reaches it), is killed when it
// completes, and is killed when its target (a UnityEngine.Object) has been destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float position;
        internal float startTime;
        internal bool isIndependentUpdate;
        internal bool active = true;
        internal bool started;
        internal bool completed;
        internal Sequence sequenceParent;
        internal TweenCallback onComplete;

        /// <summary>With complete = true the tween first jumps to its end and fires OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete && !completed)
            {
                if (!started) Begin();
                GoTo(duration);
                Finish();
            }
            active = false;
        }

        internal bool TargetDestroyed()
        {
            return target is UnityEngine.Object obj && obj == null;
        }

        internal void Begin()
        {
            started = true;
            Startup();
        }

        internal void Finish()
        {
            completed = true;
            if (onComplete != null) onComplete();
            if (sequenceParent == null) active = false;
        }

        internal void Advance(float deltaTime)
        {
            if (!active || completed) return;
            if (TargetDestroyed())
            {
                active = false;
                return;
            }
            if (!started) Begin();
            GoTo(Math.Min(position + deltaTime, duration));
            if (position >= duration && active && !completed) Finish();
        }

        protected abstract void Startup();
        internal abstract void GoTo(float newPosition);
    }

    public abstract class Tweener : Tween
    {
    }

    /// <summary>One value moved from its start (read when the tween starts) to endValue.</summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly T endValue;
        private T startValue;

        public TweenerCore(object target, Func<T> getter, Action<T> setter, Func<T, T, float, T> lerp, T endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.lerp = lerp;
            this.endValue = endValue;
            this.duration = Math.Max(0f, duration);
        }

        protected override void Startup() { startValue = getter(); }

        internal override void GoTo(float newPosition)
        {
            position = newPosition;
            float t = duration > 0f ? Mathf.Clamp01(position / duration) : 1f;
            setter(lerp(startValue, endValue, t >= 1f ? 1f : -t * (t - 2f)));
        }
    }

    /// <summary>Plays its appended tweens one after another.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> children = new List<Tween>();

        internal void Add(Tween tween)
        {
            tween.sequenceParent = this;
            tween.startTime = duration;
            children.Add(tween);
            duration += tween.duration;
        }

        protected override void Startup()
        {
        }

        internal override void GoTo(float newPosition)
        {
            position = newPosition;
            foreach (Tween child in children)
            {
                if (child.completed) continue;
                float local = position - child.startTime;
                if (local < 0f || !active) break;
                if (child.TargetDestroyed())
                {
                    child.completed = true;
                    continue;
                }
                if (!child.started) child.Begin();
                child.GoTo(Math.Min(local, child.duration));
                if (child.position < child.duration) break;
                child.Finish();
            }
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() { return Register(new Sequence()); }

        /// <summary>Kills the running tweens whose target is targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.active && tween.sequenceParent == null && Equals(tween.target, targetOrId))
                {
                    tween.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        internal static T Register<T>(T tween) where T : Tween
        {
            Engine.OnFrame -= Update;
            Engine.OnFrame += Update;
            DropIfReset();
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Engine.Reset sets the frame count back to 0: tweens of the old run are dropped.</summary>
        private static void DropIfReset()
        {
            if (Engine.frame < lastFrame)
            {
                tweens.Clear();
            }
            lastFrame = Engine.frame;
        }

        private static int lastFrame;

        /// <summary>A throwing OnComplete is reported (Engine.Exceptions) and the other tweens go on.</summary>
        private static void Update()
        {
            DropIfReset();
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.sequenceParent != null)
                {
                    continue;
                }
                try
                {
                    tween.Advance(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    tween.active = false;
                    Engine.Report(e);
                }
            }
            tweens.RemoveAll(t => !t.active || t.sequenceParent != null);
        }
    }
}
