// Stand-in for DOTween (DG.Tweening): tweens, their chainable settings and the manager that advances them once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, OutBack }
    public enum PathType { Linear }
    public enum PathMode { Full3D }
    public enum RotateMode { Fast, FastBeyond360 }

    /// <summary>
    /// A running interpolation. It advances on scaled time once a frame (from the frame after it
    /// was made), calls OnComplete when its last loop ends (never with SetLoops(-1)), and stops
    /// silently when its target is destroyed. A finished or killed tween cannot be played again.
    /// </summary>
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        // Applies the eased progress (0 = start value, 1 = end value); made by setup, which reads
        // the start value, when the tween first applies a value, as DOTween reads it on startup.
        internal Action<float> apply;
        internal Func<Action<float>> setup;

        internal double elapsed;        // time into the current loop
        internal int completedLoops;
        internal bool playing = true;
        internal bool killed;
        internal int startFrame;

        public void Kill(bool complete = false)
        {
            if (killed) return;
            killed = true;
            TweenManager.Remove(this);
        }

        // Sets the end value, leaves the manager, then calls OnComplete (which may restart the
        // tween or make new ones).
        void Finish()
        {
            ApplyAt(1f);
            killed = true;
            TweenManager.Remove(this);
            // Like the engine's Update calls, an exception here propagates out of Engine.Step.
            if (onComplete != null) onComplete();
        }

        public void Pause() { playing = false; }

        public void Play() { if (!killed) playing = true; }

        /// <summary>Back to the start value, paused.</summary>
        public void Rewind()
        {
            elapsed = 0;
            completedLoops = 0;
            playing = false;
            ApplyAt(0f);
        }

        // Back to the start value and playing from the beginning (used by DOTweenAnimation).
        internal void Restart()
        {
            Rewind();
            killed = false;
            playing = true;
            startFrame = Time.frameCount;
            TweenManager.Add(this);
        }

        internal void ApplyAt(float raw)
        {
            if (setup != null) { apply = setup(); setup = null; }
            apply(EaseCurve.Evaluate(ease, raw));
        }

        internal bool TargetGone()
        {
            if (target is null) return false;
            if (target == null) return true;
            var component = target as Component;
            return component != null && component.gameObject == null;
        }

        // One frame of dt seconds; the end of the last loop finishes the tween.
        internal void Advance(float dt)
        {
            elapsed += dt;
            const double eps = 1e-4;
            while (elapsed >= duration - eps)
            {
                completedLoops++;
                if (loops >= 0 && completedLoops >= Math.Max(loops, 1))
                {
                    Finish();
                    return;
                }
                elapsed -= duration;
                if (elapsed < 0) elapsed = 0;
            }
            ApplyAt((float)(elapsed / duration));
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            startFrame = Time.frameCount;
            TweenManager.Add(this);
        }
    }

    /// <summary>Chainable settings: each returns the tween it was called on.</summary>
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        /// <summary>loops: how many times to play (-1 = forever).</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null) t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }
    }

    internal static class EaseCurve
    {
        const float C1 = 1.70158f, C3 = C1 + 1f;

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBack: { float u = t - 1f; return 1f + C3 * u * u * u + C1 * u * u; }
                default: { float u = 1f - t; return 1f - u * u; } // OutQuad, DOTween's default
            }
        }
    }

    /// <summary>Advances every live tween once a frame, on UnityEngine.Engine.Ticked.</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (!tweens.Contains(t)) tweens.Add(t);
            // Subscribing anew each time keeps exactly one handler even if the engine dropped it.
            Engine.Ticked -= Tick;
            Engine.Ticked += Tick;
        }

        internal static void Remove(Tween t) { tweens.Remove(t); }

        static void Tick()
        {
            float dt = Time.deltaTime;
            int frame = Time.frameCount;
            foreach (var t in tweens.ToArray())
            {
                if (t.killed) { tweens.Remove(t); continue; }
                if (t.TargetGone()) { t.killed = true; tweens.Remove(t); }
                else if (t.playing && t.startFrame != frame) t.Advance(dt);
            }
        }
    }
}
