// Stand-in for DOTween (DG.Tweening): tweens and sequences run in the frame loop, ease linearly, apply their end value and then run OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal int loops = 1;
        internal int loopsDone;
        internal bool killed;
        internal TweenCallback onComplete;

        // Advances by dt; true when the tween has finished all its loops.
        internal abstract bool Advance(float dt);

        internal virtual bool TargetGone
        {
            get { return false; }
        }

        internal virtual void KillChildren()
        {
        }
    }

    public class Tweener : Tween
    {
        private readonly Transform target;
        private readonly Func<Action<float>> setup;
        private Action<float> apply;

        internal Tweener(Transform target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
        }

        internal override bool TargetGone
        {
            get { return target == null; }
        }

        internal override bool Advance(float dt)
        {
            if (apply == null)
            {
                apply = setup();
            }
            elapsed += dt;
            if (elapsed < duration)
            {
                // Progress runs linearly from 0 to 1 here, with no easing. In DOTween, tweens use
                // its OutQuad ease by default, which starts fast and slows towards the end.
                apply(elapsed / duration);
                return false;
            }
            apply(1f);
            loopsDone++;
            if (loops < 0 || loopsDone < loops)
            {
                elapsed = duration > 0f ? elapsed - duration : 0f;
                return false;
            }
            return true;
        }
    }

    public class Sequence : Tween
    {
        private class Entry
        {
            public Tween tween;
            public float at;
            public float fed;
            public bool finished;
        }

        private readonly List<Entry> entries = new List<Entry>();
        private float lastStart;

        public Sequence Append(Tween t)
        {
            lastStart = duration;
            Add(t, duration);
            return this;
        }

        public Sequence Join(Tween t)
        {
            Add(t, lastStart);
            return this;
        }

        private void Add(Tween t, float at)
        {
            // A killed sequence takes nothing: the tween keeps playing on its own.
            if (killed || t == null)
            {
                return;
            }
            DOTweenRunner.active.Remove(t);
            entries.Add(new Entry { tween = t, at = at });
            float length = t.loops < 0 ? float.PositiveInfinity : t.duration * t.loops;
            duration = Math.Max(duration, at + length);
        }

        internal override bool Advance(float dt)
        {
            elapsed += dt;
            bool done = true;
            foreach (Entry e in entries.ToArray())
            {
                if (e.finished)
                {
                    continue;
                }
                if (e.tween.killed || e.tween.TargetGone)
                {
                    e.finished = true;
                    continue;
                }
                float local = elapsed - e.at;
                if (local < 0f)
                {
                    done = false;
                    continue;
                }
                float step = local - e.fed;
                e.fed = local;
                if (e.tween.Advance(step))
                {
                    e.finished = true;
                    e.tween.killed = true;
                    if (e.tween.onComplete != null)
                    {
                        e.tween.onComplete();
                    }
                }
                else
                {
                    done = false;
                }
            }
            return done;
        }

        internal override void KillChildren()
        {
            foreach (Entry e in entries)
            {
                e.tween.killed = true;
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            DOTweenRunner.Add(s);
            return s;
        }
    }

    // The hidden object whose Update drives every playing tween.
    internal class DOTweenRunner : MonoBehaviour
    {
        internal static readonly List<Tween> active = new List<Tween>();
        private static DOTweenRunner instance;

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                active.Clear();
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenRunner>();
            }
            active.Add(t);
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in active.ToArray())
            {
                if (t.killed)
                {
                    continue;
                }
                if (t.TargetGone)
                {
                    t.killed = true;
                }
                else if (t.Advance(dt))
                {
                    t.killed = true;
                    if (t.onComplete != null)
                    {
                        t.onComplete();
                    }
                }
            }
            active.RemoveAll(t => t.killed);
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener Play(Transform target, float duration, Func<Action<float>> setup)
        {
            Tweener t = new Tweener(target, duration, setup);
            DOTweenRunner.Add(t);
            return t;
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                Vector3 start = target.localPosition;
                return k => target.localPosition = Vector3.Lerp(start, endValue, k);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                Vector3 start = target.localScale;
                Vector3 end = new Vector3(endValue, endValue, endValue);
                return k => target.localScale = Vector3.Lerp(start, end, k);
            });
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                float start = target.localScale.y;
                return k =>
                {
                    Vector3 v = target.localScale;
                    v.y = Mathf.Lerp(start, endValue, k);
                    target.localScale = v;
                };
            });
        }

        public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                float start = target.localScale.z;
                return k =>
                {
                    Vector3 v = target.localScale;
                    v.z = Mathf.Lerp(start, endValue, k);
                    target.localScale = v;
                };
            });
        }

        // Shakes the local position by punch, fading out, and ends back where it started.
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return Play(target, duration, () =>
            {
                Vector3 start = target.localPosition;
                // The elasticity argument is ignored here, and the shake is only a sine wave
                // scaled by 1 - k. In DOTween, elasticity sets how far the punch swings back past
                // the start.
                return k => target.localPosition = start + punch * ((float)Math.Sin(k * vibrato * Math.PI) * (1f - k));
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        // -1 loops forever.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // complete: jump to the end first and run OnComplete.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed)
            {
                return;
            }
            if (complete && t.Advance(float.MaxValue / 4f) && t.onComplete != null)
            {
                t.killed = true;
                t.onComplete();
            }
            t.killed = true;
            t.KillChildren();
        }
    }
}
