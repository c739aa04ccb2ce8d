// Stand-in for DOTween (DG.Tweening), the tween engine: tweens that really change their values
// over game time, driven by Frames each frame. Only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
        OutBounce
    }

    public enum PathType
    {
        Linear
    }

    public enum PathMode
    {
        Full3D
    }

    /// <summary>
    /// Delay first, then loops of duration each; -1 loops forever. A tween whose target is
    /// destroyed is killed quietly.
    /// </summary>
    public abstract class Tween
    {
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal UnityEngine.Object target;
        internal float elapsed;
        internal bool started;
        internal bool playing = true;
        internal bool killed;

        internal float Span
        {
            get { return delay + duration * loops; }
        }

        internal virtual bool TargetGone
        {
            get { return !(target is null) && !target; }
        }

        internal abstract void Startup();

        internal abstract void Seek(float loopTime);

        /// <summary>Puts the tween at <paramref name="time"/> from its start; true once it has ended.</summary>
        internal bool Goto(float time)
        {
            if (time < delay)
            {
                return false;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            float local = time - delay;
            if (loops >= 0 && local >= duration * loops)
            {
                Seek(duration);
                return true;
            }
            Seek(duration <= 0 ? 0 : local % duration);
            return false;
        }

        /// <summary>Stops the tween where it is (the scripts never ask to complete it first).</summary>
        public void Kill(bool complete = false)
        {
            // The complete argument is ignored here. In DOTween, Kill(true) first sends the tween
            // to its end values and fires its OnComplete. Here the target stays where it is and no
            // callback runs.
            killed = true;
        }

        /// <summary>Back to the start values, playing again.</summary>
        public void Restart()
        {
            if (started)
            {
                Seek(0);
            }
            elapsed = 0;
            playing = true;
        }

        public void Pause()
        {
            playing = false;
        }
    }

    /// <summary>Moves a vector of floats from its start values to the end values.</summary>
    public class Tweener : Tween
    {
        internal Func<float[]> getter;
        internal Action<float[]> setter;
        internal float[] from;
        internal float[] to;
        internal bool isFrom;

        internal override void Startup()
        {
            if (!isFrom)
            {
                from = getter();
            }
        }

        internal override void Seek(float loopTime)
        {
            float p = Evaluate(duration <= 0 ? 1 : loopTime / duration);
            setter(from.Select((f, i) => f + (to[i] - f) * p).ToArray());
        }

        private float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return -t * (t - 2);
            }
        }
    }

    /// <summary>Moves a transform along straight segments through the waypoints, at even speed.</summary>
    internal sealed class PathTweener : Tweener
    {
        internal Vector3[] waypoints;
        private List<Vector3> points;

        internal override void Startup()
        {
            points = new List<Vector3> { ((Transform)target).position };
            points.AddRange(waypoints);
        }

        internal override void Seek(float loopTime)
        {
            float length = 0;
            for (int i = 1; i < points.Count; i++)
            {
                length += Vector3.Distance(points[i - 1], points[i]);
            }
            float left = length * (duration <= 0 ? 1 : loopTime / duration);
            for (int i = 1; i < points.Count; i++)
            {
                float step = Vector3.Distance(points[i - 1], points[i]);
                if (left <= step || i == points.Count - 1)
                {
                    float p = step <= 0 ? 1 : Math.Min(left / step, 1);
                    ((Transform)target).position = points[i - 1] + (points[i] - points[i - 1]) * p;
                    return;
                }
                left -= step;
            }
        }
    }

    /// <summary>Plays its tweens one after another; going back in time puts the later ones back at their start.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override bool TargetGone
        {
            get { return items.Count > 0 && items.All(i => i.Value.TargetGone); }
        }

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            // Endless loops inside a sequence play once.
            t.loops = Math.Max(t.loops, 1);
            items.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.Span;
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void Seek(float loopTime)
        {
            foreach (var item in items.Where(i => !i.Value.TargetGone))
            {
                if (loopTime >= item.Key)
                {
                    item.Value.Goto(Math.Min(loopTime - item.Key, item.Value.Span));
                }
                else if (item.Value.started)
                {
                    item.Value.Seek(0);
                }
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        internal static void KillAll()
        {
            tweens.Clear();
        }

        /// <summary>Called by Frames once a frame.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (t.killed || t.TargetGone)
                {
                    tweens.Remove(t);
                    continue;
                }
                if (!t.playing)
                {
                    continue;
                }
                t.elapsed += deltaTime;
                if (t.Goto(t.elapsed))
                {
                    tweens.Remove(t);
                    t.killed = true;
                    t.onComplete?.Invoke();
                }
            }
        }

        internal static Tweener To(UnityEngine.Object target, Func<float[]> getter, Action<float[]> setter, float[] endValues, float duration)
        {
            return Add(new Tweener { target = target, getter = getter, setter = setter, to = endValues, duration = duration });
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Jumps to the given end value now and tweens back to the value it had.</summary>
        public static T From<T>(this T t) where T : Tweener
        {
            t.isFrom = true;
            t.started = true;
            t.from = t.to;
            t.to = t.getter();
            t.setter(t.from);
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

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
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return DOTween.To(target, () => new[] { target.color.a }, v => target.color.a = v[0], new[] { endValue }, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(target, () => new[] { target.color.a }, v => target.color.a = v[0], new[] { endValue }, duration);
        }

        /// <summary>
        /// The snapping argument is ignored here, as in DOMoveY and DOAnchorPosY. In DOTween, true
        /// rounds each value to a whole number, while here positions can stop between whole units.
        /// </summary>
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => new[] { target.position.x },
                v => target.position = new Vector3(v[0], target.position.y, target.position.z), new[] { endValue }, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => new[] { target.position.y },
                v => target.position = new Vector3(target.position.x, v[0], target.position.z), new[] { endValue }, duration);
        }

        /// <summary>
        /// Each Euler angle is blended on its own, so a z turn from 350 to 10 sweeps back through
        /// 180. DOTween's default rotate mode takes the shorter 20-degree turn instead.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => new[] { target.localEulerAngles.x, target.localEulerAngles.y, target.localEulerAngles.z },
                v => target.localEulerAngles = new Vector3(v[0], v[1], v[2]), new[] { endValue.x, endValue.y, endValue.z }, duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => new[] { target.anchoredPosition.y },
                v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v[0]), new[] { endValue }, duration);
        }

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            return DOTween.Add(new PathTweener { target = target, waypoints = path, duration = duration });
        }
    }
}
