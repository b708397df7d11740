// Stand-in for the tween library the scripts use (DG.Tweening): tweens run in the frame loop on
// scaled time and call back. Only the members the game calls: DOMove, DORotate, DOScale,
// DOShakeRotation, DOPath with OnWaypointChange, SetEase, SetDelay, OnComplete, DOKill /
// DOTween.Kill(target), and DOTweenAnimation.DORestart.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public enum Ease { Linear, InBack, OutQuad }
    public enum PathType { Linear }
    public enum PathMode { Full3D }

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal bool killed, begun;
        internal int loops = 1;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * (2.70158f * t - 1.70158f);
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        /// <summary>Returns false once the tween is over.</summary>
        internal bool Step(float dt)
        {
            if (killed || target is UnityEngine.Object o && o == null) return false;
            elapsed += dt;
            if (elapsed < delay) return true;
            if (!begun) { begun = true; begin?.Invoke(); }
            float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
            apply(Evaluate(ease, t));
            if (t < 1) return true;
            if (loops < 0 || --loops > 0) { elapsed = delay; return true; }
            killed = true;
            onComplete?.Invoke();
            return false;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();

        internal static Tweener Add(object target, float duration, Action begin, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            Adopt(t);
            return t;
        }

        internal static void Adopt(Tween t) => running.Add(t);

        internal static void Step(float dt)
        {
            foreach (var t in running.ToList())
                if (!t.Step(dt)) running.Remove(t);
        }

        public static int Kill(object target)
        {
            var hit = running.Where(t => Equals(t.target, target)).ToList();
            hit.ForEach(t => { t.killed = true; running.Remove(t); });
            return hit.Count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            if (t is PathTweener p) p.onWaypoint = action;
            return t;
        }
    }

    public class PathTweener : Tweener
    {
        internal TweenCallback<int> onWaypoint;
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 end, float duration)
        {
            Vector3 from = default;
            return DOTween.Add(t, duration, () => from = t.position, k => t.position = Vector3.LerpUnclamped(from, end, k));
        }

        public static Tweener DORotate(this Transform t, Vector3 end, float duration)
        {
            Vector3 from = default;
            return DOTween.Add(t, duration, () => from = t.eulerAngles, k =>
                t.eulerAngles = from + new Vector3(Delta(from.x, end.x), Delta(from.y, end.y), Delta(from.z, end.z)) * k);
        }

        static float Delta(float from, float to) => ((to - from) % 360 + 540) % 360 - 180;

        public static Tweener DOScale(this Transform t, float end, float duration) => t.DOScale(Vector3.one * end, duration);
        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            Vector3 from = default;
            return DOTween.Add(t, duration, () => from = t.localScale, k => t.localScale = Vector3.LerpUnclamped(from, end, k));
        }

        public static Tweener DOShakeRotation(this Camera camera, float duration, Vector3 strength)
        {
            var t = camera.transform;
            Quaternion from = default;
            var tween = DOTween.Add(t, duration, () => from = t.localRotation, k =>
            {
                float left = 1 - k;
                t.localRotation = from * Quaternion.Euler(UnityEngine.Random.Range(-1f, 1f) * strength.x * left,
                    UnityEngine.Random.Range(-1f, 1f) * strength.y * left, UnityEngine.Random.Range(-1f, 1f) * strength.z * left);
            });
            tween.ease = Ease.Linear;
            return tween;
        }

        /// <summary>Moves along the points in turn; OnWaypointChange hears each point reached, from 0.</summary>
        public static PathTweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var tween = new PathTweener { target = t, duration = duration, ease = Ease.Linear };
            int reached = -1;
            float total = 0;
            for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
            tween.apply = k =>
            {
                float along = k * total;
                int seg = 0;
                while (seg < path.Length - 2 && along > Vector3.Distance(path[seg], path[seg + 1]))
                {
                    along -= Vector3.Distance(path[seg], path[seg + 1]);
                    seg++;
                }
                float len = path.Length > 1 ? Vector3.Distance(path[seg], path[seg + 1]) : 0;
                t.position = path.Length > 1 ? Vector3.Lerp(path[seg], path[seg + 1], len > 0 ? along / len : 1) : path[0];
                int point = k >= 1 ? path.Length - 1 : seg;
                while (reached < point) tween.onWaypoint?.Invoke(++reached);
            };
            DOTween.Adopt(tween);
            return tween;
        }

        public static int DOKill(this Component c) => DOTween.Kill(c);
    }

    /// <summary>A tween set up in the prefab; DORestart replays it from the start.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { Scale, ShakePosition }
        public AnimationType animationType;
        public Vector3 endValueV3 = Vector3.one;
        public float duration = 0.3f;
        public int loops = 1;
        Vector3 startScale, startPosition;
        bool captured;

        public void DORestart()
        {
            var t = transform;
            if (!captured) { captured = true; startScale = t.localScale; startPosition = t.localPosition; }
            DOTween.Kill(t);
            t.localScale = startScale;
            t.localPosition = startPosition;
            if (animationType == AnimationType.Scale)
                t.DOScale(endValueV3, duration).SetLoops(loops);
            else
                DOTween.Add(t, duration, null, k => t.localPosition = k >= 1 ? startPosition
                    : startPosition + new Vector3(UnityEngine.Random.Range(-1f, 1f) * endValueV3.x, UnityEngine.Random.Range(-1f, 1f) * endValueV3.y, 0) * (1 - k));
        }
    }
}
