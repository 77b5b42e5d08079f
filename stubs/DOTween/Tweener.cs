// Stand-in for the DOTween plugin's Tweener, one value moved by a DO... shortcut (runs the game's code here; not the plugin).
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        readonly UnityEngine.Object m_target;
        readonly float m_duration;
        readonly Func<Action<float>> m_begin;
        Action<float> m_apply;

        // begin reads the start value and returns the setter for a fraction 0..1 of the way.
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            m_target = target;
            m_duration = duration;
            m_begin = begin;
            TweenRunner.Add(this);
        }

        internal override float Duration { get { return m_duration; } }
        internal override object Target { get { return m_target; } }
        internal override bool TargetGone { get { return m_target == null; } }

        protected override void Begin()
        {
            m_apply = m_begin();
        }

        protected override void Apply(float k)
        {
            m_apply(k);
        }
    }
}
