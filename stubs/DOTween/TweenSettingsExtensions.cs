// Stand-in for the DOTween plugin's tween settings and controls (runs the game's code here; not the plugin).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.m_delay = delay;
            return t;
        }

        // -1 loops for ever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.m_loops = loops == 0 ? 1 : loops;
            t.m_loopType = loopType;
            return t;
        }

        // Accepted; every ease runs linear here.
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_onComplete = action;
            return t;
        }

        // Tweens play from the frame they are made.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }

        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new TweenWait(t);
        }

        class TweenWait : CustomYieldInstruction
        {
            readonly Tween m_tween;

            public TweenWait(Tween t)
            {
                m_tween = t;
            }

            public override bool keepWaiting { get { return !m_tween.m_done; } }
        }
    }
}
