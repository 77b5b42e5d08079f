// Stand-in for the DOTween plugin's Sequence (runs the game's code here; not the plugin).
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public class Sequence : Tween
    {
        readonly List<Tween> m_children = new List<Tween>();
        readonly List<float> m_at = new List<float>();
        float m_end;
        object m_target;

        internal Sequence()
        {
            TweenRunner.Add(this);
        }

        internal override float Duration { get { return m_end; } }
        internal override object Target { get { return m_target; } }

        internal override bool TargetGone
        {
            get { return m_children.Exists(t => t.TargetGone); }
        }

        public Sequence Append(Tween t)
        {
            TweenRunner.Remove(t);
            m_children.Add(t);
            m_at.Add(m_end);
            m_end += t.Length;
            return this;
        }

        // DOKill on the target then stops the whole sequence.
        public Sequence SetTarget(object target)
        {
            m_target = target;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            m_end += interval;
            return this;
        }

        protected override void Begin()
        {
        }

        // Children that have begun, in order, so a later one writes over an earlier one.
        protected override void Apply(float k)
        {
            float t = k * m_end;
            for (int i = 0; i < m_children.Count; i++)
            {
                Tween c = m_children[i];
                if (t >= m_at[i] && c.Goto(t - m_at[i]) && !c.m_done)
                {
                    c.m_done = true;
                    if (c.m_onComplete != null)
                    {
                        c.m_onComplete();
                    }
                }
            }
        }
    }
}
