// Stand-in for DOTween (DG.Tweening): tweens that really move their targets on the engine stand-in's frame loop.
// Timing rule: a tween is first advanced in the frame after the one it was made in, so one made
// when Time.time is T lands exactly on its end value in the frame where Time.time is
// T + delay + duration (as WaitForSeconds does); one made before any frame runs ends after
// exactly duration / EngineLoop.Step frames.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    /// <summary>
    /// Only six of DOTween's many eases exist in this stub.
    /// </summary>
    public enum Ease { Linear, InSine, OutQuad, OutQuint, OutBack, Flash }

    /// <summary>
    /// DOTween also has an Incremental loop type, which this stub lacks.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// DOTween's other rotate modes (FastBeyond360, WorldAxisAdd, LocalAxisAdd) are absent here, so
    /// every DORotate in this stub takes the short way.
    /// </summary>
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        static readonly List<Tween> live = new List<Tween>();
        static bool hooked;

        internal float duration, delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, active = true, started;
        internal TweenCallback onComplete;
        internal TweenCallback<int> onWaypointChange;
        readonly UnityEngine.Object target;
        Func<Tween, Action<float>> startup;
        Action<float> apply;
        double elapsed;
        int bornFrame;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
        }

        // startup runs when the tween starts (after its delay): it reads the current value and
        // returns the setter that takes the eased progress, 0 = start and 1 = exactly the end.
        internal static TweenerCore<T1, T2, TO> Make<T1, T2, TO>(UnityEngine.Object target, float duration, Func<Tween, Action<float>> startup)
            where TO : struct
        {
            if (!hooked)
            {
                EngineLoop.Tweens += UpdateAll;
                hooked = true;
            }
            var t = new TweenerCore<T1, T2, TO>(target, duration) { startup = startup, bornFrame = Time.frameCount };
            live.Add(t);
            return t;
        }

        static void UpdateAll()
        {
            foreach (var t in live.ToArray())
            {
                if (!t.active || t.bornFrame == Time.frameCount)
                    continue;
                try
                {
                    t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    t.active = false;
                    Debug.LogException(e);
                }
            }
            live.RemoveAll(t => !t.active);
        }

        internal static int KillTargets(Component c, bool complete)
        {
            if (ReferenceEquals(c, null))
                return 0;
            GameObject go = c.gameObject;
            Transform tr = go.transform;
            int killed = 0;
            foreach (var t in live.ToArray())
                if (t.active && (ReferenceEquals(t.target, c) || ReferenceEquals(t.target, tr) || ReferenceEquals(t.target, go)))
                {
                    t.Halt(complete);
                    killed++;
                }
            return killed;
        }

        void Advance(float dt)
        {
            if (!ReferenceEquals(target, null) && target == null)
            {
                active = false;
                return;
            }
            elapsed += dt;
            if (!started)
            {
                if (elapsed < delay - 1e-5)
                    return;
                Begin();
            }
            double t = elapsed - delay < 1e-5 ? 0.0 : elapsed - delay;
            if (duration <= 0f || loops > 0 && t >= (double)duration * loops - 1e-5)
            {
                Finish();
                return;
            }
            long loop = (long)(t / duration);
            float p = (float)((t - loop * (double)duration) / duration);
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                p = 1f - p;
            apply(Evaluate(ease, p));
        }

        void Begin()
        {
            started = true;
            apply = startup(this);
        }

        void Finish()
        {
            if (!started)
                Begin();
            active = false;
            apply(loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0 ? 0f : 1f);
            Call(onComplete);
        }

        internal void Halt(bool complete)
        {
            if (!active)
                return;
            if (complete)
                Finish();
            else
                active = false;
        }

        internal void Waypoint(int index)
        {
            try
            {
                onWaypointChange?.Invoke(index);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        static void Call(TweenCallback callback)
        {
            try
            {
                callback?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        static float Evaluate(Ease ease, float t)
        {
            float u = 1f - t;
            switch (ease)
            {
                // Flash here is a single flash: DOTween counts flashes with the overshoot (which no
                // caller sets), and only an odd count ends on the end value.
                case Ease.Linear:
                case Ease.Flash:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2.0);
                case Ease.OutQuint:
                    return 1f - u * u * u * u * u;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    return 1f - u * u * ((s + 1f) * u - s);
                default:
                    return 1f - u * u;
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration) : base(target, duration) { }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            t.loopType = loopType;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            t.onWaypointChange = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) { t?.Halt(complete); }

        public static bool IsActive(this Tween t) { return t != null && t.active; }

        // Nothing pauses a tween, so a live tween is playing (also while it waits out its delay).
        public static bool IsPlaying(this Tween t) { return t != null && t.active; }

        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (!includeLoops)
                return t.duration;
            return t.loops < 0 ? float.PositiveInfinity : t.duration * t.loops;
        }
    }
}

namespace DG.Tweening.Core
{
    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal TweenerCore(UnityEngine.Object target, float duration) : base(target, duration) { }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct ColorOptions { }

    public struct FloatOptions { }

    public struct PathOptions { }

    public struct QuaternionOptions { }

    public struct VectorOptions { }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // A linear path from the start position through the waypoints, walked at constant speed.
    // Point 0 is the start position, point i is waypoint i - 1.
    public sealed class Path
    {
        readonly Vector3[] points;
        readonly float[] reach;

        internal Path(Vector3 start, Vector3[] waypoints)
        {
            points = new Vector3[waypoints.Length + 1];
            points[0] = start;
            waypoints.CopyTo(points, 1);
            reach = new float[points.Length];
            for (int i = 1; i < points.Length; i++)
                reach[i] = reach[i - 1] + Vector3.Distance(points[i - 1], points[i]);
        }

        float Total { get { return reach[reach.Length - 1]; } }

        internal int Reached(float p)
        {
            if (p >= 1f)
                return points.Length - 1;
            float d = p * Total;
            int i = 0;
            while (i + 1 < points.Length && reach[i + 1] <= d + 1e-6f)
                i++;
            return i;
        }

        internal Vector3 At(float p)
        {
            if (p >= 1f)
                return points[points.Length - 1];
            if (p <= 0f)
                return points[0];
            int i = Reached(p);
            if (i + 1 >= points.Length)
                return points[i];
            float span = reach[i + 1] - reach[i];
            return span <= 0f ? points[i + 1] : Vector3.LerpUnclamped(points[i], points[i + 1], (p * Total - reach[i]) / span);
        }
    }
}
