// Stand-in for DOTween (DG.Tweening): tweens that move values over the engine's frames, with
// relative end values, loops (restart or yoyo), sequences (append, join, insert) and camera shake.
// Only the members the game calls; the default ease is DOTween's OutQuad.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }
    public enum LoopType { Restart, Yoyo, Incremental }

    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool relative, started, completed, inSequence;
        internal float elapsed;

        /// <summary>Length of the whole tween, loops included (infinite loops count as one).</summary>
        internal float FullDuration { get { return duration * (loops < 0 ? 1 : loops); } }
        public bool IsComplete() { return completed; }

        internal virtual void Begin() { }
        internal abstract void Apply(float t);

        /// <summary>Puts the tween at a point of its timeline.</summary>
        internal void Goto(float time)
        {
            if (!started) { started = true; Begin(); }
            int loop = duration <= 0f ? 0 : (int)Math.Floor(time / duration);
            float local = duration <= 0f ? 1f : (time - loop * duration) / duration;
            if (loops >= 0 && time >= FullDuration)
            {
                loop = Math.Max(loops - 1, 0);
                local = 1f;
                completed = true;
            }
            // Incremental loops replay like Restart in this stub, whereas DOTween's Incremental
            // adds the start-to-end change again on each loop.
            if (loopType == LoopType.Yoyo && loop % 2 == 1) local = 1f - local;
            Apply(local);
        }
    }

    public class Tweener : Tween { internal override void Apply(float t) { } }

    public sealed class Tweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T endValue;
        readonly Func<T, T, T> add;
        readonly Func<T, T, float, T> lerp;
        T from, to;

        internal Tweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, T> add, Func<T, T, float, T> lerp)
        {
            this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration;
            this.add = add; this.lerp = lerp;
        }

        internal override void Begin()
        {
            from = getter();
            to = relative ? add(from, endValue) : endValue;
        }

        internal override void Apply(float t) { setter(lerp(from, to, -t * (t - 2f))); }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float lastStart;

        public Sequence Append(Tween t) { lastStart = Duration(false); return Insert(lastStart, t); }
        /// <summary>
        /// Join starts at the time of the last Append only. In DOTween, Join also follows the last
        /// Insert, so after Insert(2f, t) a Join here still starts at the earlier Append's time.
        /// </summary>
        public Sequence Join(Tween t) { return Insert(lastStart, t); }
        public Sequence Insert(float atPosition, Tween t)
        {
            t.inSequence = true;
            DOTween.active.Remove(t);
            items.Add((atPosition, t));
            duration = Math.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        public float Duration(bool includeLoops = true) { return includeLoops ? FullDuration : duration; }

        internal override void Apply(float t)
        {
            float time = t * duration;
            foreach (var (at, tween) in items.OrderBy(i => i.at))
                if (time >= at) tween.Goto(Math.Min(time - at, tween.FullDuration));
                else if (tween.started) tween.Goto(0f);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static bool hooked;

        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) { Hook(); }

        static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Engine.FrameHooks += Update;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            Hook();
            active.Add(tween);
            return tween;
        }

        static void Update()
        {
            foreach (var t in active.ToList())
            {
                t.elapsed += Time.deltaTime;
                t.Goto(t.elapsed);
                if (t.completed) active.Remove(t);
            }
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new Tweener<Vector3>(getter, setter, endValue, duration, (a, b) => a + b, (a, b, t) => a + (b - a) * t));
        }

        internal static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new Tweener<float>(getter, setter, endValue, duration, (a, b) => a + b, (a, b, t) => a + (b - a) * t));
        }

        public static Sequence Sequence() { return Add(new Sequence()); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.position, x => target.position = x, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // Euler angles are lerped component by component here, so going from 350 to 10 on y
            // turns back 340 degrees. DOTween's default fast mode takes the short 20-degree way.
            return DOTween.To(() => target.eulerAngles, e => target.rotation = Quaternion.Euler(e), endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration);
        }

        /// <summary>Shakes the camera's rotation, fading out, and puts it back at the end.</summary>
        public static Tweener DOShakeRotation(this Camera target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Transform tr = target.transform;
            Quaternion rest = tr.localRotation;
            // Vibrato and randomness are ignored in this stub. Each frame draws a fresh offset
            // within plus or minus strength, scaled by 1 - t when fading. DOTween instead builds
            // its shake from vibrato-many steps.
            var rng = new System.Random();
            return DOTween.To(() => 0f, t =>
            {
                if (t >= 1f) { tr.localRotation = rest; return; }
                float amount = fadeOut ? 1f - t : 1f;
                Func<float, float> shake = s => (float)(rng.NextDouble() * 2 - 1) * s * amount;
                tr.localRotation = rest * Quaternion.Euler(shake(strength.x), shake(strength.y), shake(strength.z));
            }, 1f, duration);
        }
    }
}
