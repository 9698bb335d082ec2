// Stand-in for the DOTween tween library (DG.Tweening): tweens, sequences, the shortcuts the game calls and
// the DOTweenAnimation component. Tweens start on Play() and advance each frame by scaled time from one
// kept object's Update; a tween whose target is gone is killed quietly. Written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>The eases the game names get their curves; any other runs linear.</summary>
    public enum Ease { Unset, Linear, InSine, InOutSine, OutBounce, InOutBounce }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal Object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool isRelative, isFrom, playing, killed, started, registered;
        internal TweenCallback onComplete, onUpdate;

        internal float FullDuration { get { return loops < 0 ? float.MaxValue : delay + duration * loops; } }

        /// <summary>Moves the tween to t seconds after its first play; true once its last loop is done.</summary>
        internal bool Goto(float t)
        {
            if (t < delay) return false;
            if (!started) { started = true; Startup(); }
            float local = t - delay;
            bool done = loops >= 0 && local >= duration * loops;
            int loop = done ? Math.Max(0, loops - 1) : duration <= 0 ? 0 : (int)(local / duration);
            float pos = done ? duration : local - loop * duration;
            Apply(loop, pos);
            if (onUpdate != null) onUpdate();
            return done;
        }

        internal virtual void Startup() { }
        internal abstract void Apply(int loop, float pos);

        internal virtual void Kill()
        {
            killed = true;
            playing = false;
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 endValue;
        Vector3 from, to;

        internal Tweener(Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override void Startup()
        {
            var start = getter();
            var goal = isRelative ? start + endValue : endValue;
            from = isFrom ? goal : start;
            to = isFrom ? start : goal;
        }

        internal override void Apply(int loop, float pos)
        {
            if (target is object && !target) return;
            float frac = duration <= 0 ? 1 : pos / duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) frac = 1 - frac;
            setter(from + (to - from) * Eases.Evaluate(ease, frac));
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        int lastLoop = -1;
        float lastPos = -1;

        internal Sequence Add(Tween tween, TweenCallback callback, float length)
        {
            items.Add((duration, tween, callback));
            duration += length;
            return this;
        }

        internal override void Apply(int loop, float pos)
        {
            if (loop != lastLoop)
            {
                if (lastLoop >= 0) Fire(lastPos, duration);
                lastLoop = loop;
                lastPos = -1;
            }
            foreach (var item in items.Where(i => i.tween != null && i.at <= pos)) item.tween.Goto(pos - item.at);
            Fire(lastPos, pos);
            lastPos = pos;
        }

        void Fire(float after, float upTo)
        {
            foreach (var item in items.Where(i => i.callback != null && i.at > after && i.at <= upTo).ToList()) item.callback();
        }

        internal override void Kill()
        {
            base.Kill();
            foreach (var item in items.Where(i => i.tween != null)) item.tween.Kill();
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Register(Tween t)
        {
            if (t.registered) return;
            t.registered = true;
            running.Add(t);
            if (Core.DOTweenComponent.instance == null)
            {
                var go = new GameObject("[DOTween]");
                Core.DOTweenComponent.instance = go.AddComponent<Core.DOTweenComponent>();
                Object.DontDestroyOnLoad(go);
            }
        }

        internal static void Update(float dt)
        {
            foreach (var t in running.ToList())
            {
                if (t.killed || (t.target is object && !t.target)) { t.Kill(); continue; }
                if (!t.playing) continue;
                t.elapsed += dt;
                bool done;
                try { done = t.Goto(t.elapsed); }
                catch (NullReferenceException) { t.Kill(); continue; }
                if (done)
                {
                    t.Kill();
                    if (t.onComplete != null) t.onComplete();
                }
            }
            running.RemoveAll(t => t.killed);
        }

        internal static int Kill(object target)
        {
            var list = running.Where(t => !t.killed && ReferenceEquals(t.target, target)).ToList();
            foreach (var t in list) t.Kill();
            return list.Count;
        }
    }

    static class Eases
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;
                // Unset also lands here and runs linear, where DOTween gives such a tween its
                // default ease, OutQuad.
                default: return t;
            }
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
            if (t < 2.5 / d) return n * (t -= 2.25f / d) * t + 0.9375f;
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.isRelative = true; return t; }
        public static T From<T>(this T t) where T : Tweener { t.isFrom = true; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static Sequence Append(this Sequence s, Tween t) { return s.Add(t, null, t.FullDuration); }
        public static Sequence AppendInterval(this Sequence s, float interval) { return s.Add(null, null, interval); }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { return s.Add(null, callback, 0); }
    }

    /// <summary>As in DOTween, these take a null tween quietly.</summary>
    public static class TweenExtensions
    {
        /// <summary>
        /// Nothing moves until Play is called, whereas DOTween with its default settings plays a
        /// new tween on its own as soon as it is created.
        /// </summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (t == null || t.killed) return t;
            if (!t.started && t.isFrom && t.delay <= 0) t.Goto(0);
            t.playing = true;
            DOTween.Register(t);
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null) t.playing = false;
            return t;
        }

        /// <summary>
        /// The complete flag is ignored here: the tween stops where it is and OnComplete never
        /// runs, whereas DOTween's Kill(true) first sends the tween to its end and fires
        /// OnComplete.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) t.Kill();
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Object target, Func<float> get, Action<float> set, float end, float duration)
        {
            return new Tweener(target, () => new Vector3(get(), 0, 0), v => set(v.x), new Vector3(end, 0, 0), duration);
        }

        public static Tweener DOScale(this Transform t, float end, float duration)
        {
            return new Tweener(t, () => t.localScale, v => t.localScale = v, Vector3.one * end, duration);
        }

        public static Tweener DOMove(this Transform t, Vector3 end, float duration)
        {
            return new Tweener(t, () => t.position, v => t.position = v, end, duration);
        }

        public static Tweener DOMoveX(this Transform t, float end, float duration)
        {
            return To(t, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), end, duration);
        }

        public static Tweener DOMoveY(this Transform t, float end, float duration)
        {
            return To(t, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), end, duration);
        }

        public static Tweener DOFade(this SpriteRenderer r, float end, float duration)
        {
            return To(r, () => r.color.a, a => r.color = new Color(r.color.r, r.color.g, r.color.b, a), end, duration);
        }

        public static Tweener DOFade(this Image i, float end, float duration)
        {
            return To(i, () => i.color.a, a => i.color = new Color(i.color.r, i.color.g, i.color.b, a), end, duration);
        }

        public static Tweener DOFade(this CanvasGroup g, float end, float duration)
        {
            return To(g, () => g.alpha, a => g.alpha = a, end, duration);
        }

        public static Tweener DOFillAmount(this Image i, float end, float duration)
        {
            return To(i, () => i.fillAmount, f => i.fillAmount = f, end, duration);
        }

        /// <summary>
        /// The complete flag is ignored here too, while DOTween completes the target's tweens
        /// before killing them when it is true.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target); }
    }

    /// <summary>A tween set up in the inspector: a move or a rotation to an end value, with duration and loops.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { Move, Rotate }

        public AnimationType animationType;
        public Vector3 endValueV3;
        public float duration = 1;
        public int loops = 1;
        public LoopType loopType;
        public Ease easeType = Ease.Linear;
        public bool isRelative;
        [NonSerialized] Tween tween;

        /// <summary>
        /// Only a call to DOPlay starts this tween, whereas DOTween's component, with its autoPlay
        /// option on by default, builds and plays its tween by itself at start.
        /// </summary>
        public void DOPlay()
        {
            if (tween == null || tween.killed)
            {
                var t = transform;
                tween = animationType == AnimationType.Move ? t.DOMove(endValueV3, duration)
                    : new Tweener(t, () => t.eulerAngles, v => t.eulerAngles = v, endValueV3, duration);
                tween.SetLoops(loops, loopType).SetEase(easeType);
                tween.isRelative = isRelative;
            }
            tween.Play();
        }

        public void DOPause() { tween.Pause(); }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>The kept object whose Update advances every playing tween.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        internal static DOTweenComponent instance;
        void Update() { DOTween.Update(Time.deltaTime); }
    }
}
