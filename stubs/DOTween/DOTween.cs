// Stand-in for DOTween: tweens advanced on the engine's frames, changing their target and calling OnComplete.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public enum Ease { Linear, InBack, OutBack }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D }

    public class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool speedBased, unscaled, killed, begun;
        internal UnityEngine.Object target;
        // Called when the tween starts: captures the start value and returns how to apply a progress 0..1, and the distance.
        internal Func<(Action<float> apply, float distance)> begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        internal void Tick(float dt)
        {
            if (!begun)
            {
                begun = true;
                var b = begin();
                apply = b.apply;
                if (speedBased) duration = duration > 0 ? b.distance / duration : 0;
            }
            elapsed += dt;
            if (duration <= 0 || (loops >= 0 && elapsed >= duration * loops))
            {
                killed = true;
                apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
                onComplete?.Invoke();
                return;
            }
            int loop = (int)(elapsed / duration);
            float t = (elapsed - loop * duration) / duration;
            apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t);
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(UnityEngine.Object target, float duration, Func<(Action<float>, float)> begin)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(t);
            return t;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            // The target is the object whose member is tweened, so that its destruction kills the tween (safe mode).
            return Add(setter.Target as UnityEngine.Object, duration, () => { float s = getter(); return (p => setter(s + (endValue - s) * p), Math.Abs(endValue - s)); });
        }

        public static int KillAll()
        {
            foreach (var t in tweens) t.killed = true;
            int count = tweens.Count;
            tweens.Clear();
            return count;
        }

        internal static void Tick(float scaled, float unscaled)
        {
            foreach (var t in tweens.ToList())
            {
                if (!t.killed && !(t.target is null) && t.target == null) t.killed = true;
                if (t.killed) { tweens.Remove(t); continue; }
                float dt = t.unscaled ? unscaled : scaled;
                try { t.Tick(dt); }
                catch (Exception e) { t.killed = true; Engine.Report(e); }
                if (t.killed) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform tr, float duration, Func<Vector3, Vector3> end)
        {
            return DOTween.Add(tr, duration, () =>
            {
                var s = tr.position; var e = end(s);
                return (p => tr.position = Vector3.Lerp(s, e, p), Vector3.Distance(s, e));
            });
        }
        public static Tweener DOMove(this Transform tr, Vector3 endValue, float duration) { return Move(tr, duration, s => endValue); }
        public static Tweener DOMoveX(this Transform tr, float endValue, float duration) { return Move(tr, duration, s => new Vector3(endValue, s.y, s.z)); }
        public static Tweener DOMoveY(this Transform tr, float endValue, float duration) { return Move(tr, duration, s => new Vector3(s.x, endValue, s.z)); }
        public static Tweener DOLocalMoveX(this Transform tr, float endValue, float duration)
        {
            return DOTween.Add(tr, duration, () =>
            {
                var s = tr.localPosition; var e = new Vector3(endValue, s.y, s.z);
                return (p => tr.localPosition = Vector3.Lerp(s, e, p), Math.Abs(endValue - s.x));
            });
        }
        public static Tweener DOScale(this Transform tr, Vector3 endValue, float duration)
        {
            return DOTween.Add(tr, duration, () => { var s = tr.localScale; return (p => tr.localScale = Vector3.Lerp(s, endValue, p), Vector3.Distance(s, endValue)); });
        }
        public static Tweener DOScale(this Transform tr, float endValue, float duration) { return tr.DOScale(new Vector3(endValue, endValue, endValue), duration); }
        /// <summary>
        /// The rotate mode is ignored and Euler angles are lerped one component at a time, unlike
        /// DOTween's Fast mode, which takes the shortest way: from 350 to 10 degrees this stub
        /// turns back through 180, covering 340 degrees.
        /// </summary>
        public static Tweener DORotate(this Transform tr, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(tr, duration, () =>
            {
                var s = tr.eulerAngles;
                return (p => tr.eulerAngles = Vector3.Lerp(s, endValue, p), Vector3.Distance(s, endValue));
            });
        }
        /// <summary>
        /// Vibrato, randomness and snapping are ignored here: each frame picks a fresh random
        /// offset in x and y, scaled down by progress, while DOTween uses these arguments to shape
        /// the shake.
        /// </summary>
        public static Tweener DOShakePosition(this Transform tr, float duration, float strength, int vibrato = 10, float randomness = 90, bool snapping = false)
        {
            return DOTween.Add(tr, duration, () =>
            {
                var s = tr.position;
                return (p => tr.position = p >= 1 ? s : s + new Vector3(UnityEngine.Random.Range(-strength, strength), UnityEngine.Random.Range(-strength, strength), 0) * (1 - p), strength);
            });
        }
        public static Tweener DOJump(this Transform tr, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return DOTween.Add(tr, duration, () =>
            {
                var s = tr.position;
                return (p => tr.position = Vector3.Lerp(s, endValue, p) + new Vector3(0, jumpPower * (float)Math.Abs(Math.Sin(Math.PI * p * numJumps)), 0), Vector3.Distance(s, endValue));
            });
        }
        /// <summary>
        /// Path type, path mode, resolution and gizmo color are ignored, so the points are always
        /// joined by straight segments, where DOTween draws a CatmullRom path as a curve.
        /// </summary>
        public static Tweener DOPath(this Transform tr, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return DOTween.Add(tr, duration, () =>
            {
                var pts = new[] { tr.position }.Concat(path).ToArray();
                var lens = new float[pts.Length];
                for (int i = 1; i < pts.Length; i++) lens[i] = lens[i - 1] + Vector3.Distance(pts[i - 1], pts[i]);
                float total = lens[lens.Length - 1];
                return (p =>
                {
                    float d = p * total; int i = 1;
                    while (i < pts.Length - 1 && lens[i] < d) i++;
                    float seg = lens[i] - lens[i - 1];
                    tr.position = seg <= 0 ? pts[i] : Vector3.Lerp(pts[i - 1], pts[i], (d - lens[i - 1]) / seg);
                }, total);
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease is ignored, so every tween in this stub runs linearly, while DOTween applies
        /// the chosen ease and defaults to OutQuad.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        /// <summary>
        /// Ignored here, while DOTween turns the path tween's target to look ahead along the path.
        /// </summary>
        public static Tween SetLookAt(this Tween t, float lookAhead) { return t; }
    }
}

namespace DG { internal static class Namespace { } }
