// Stand-in for the DOTween plugin's Tween base and its enums (runs the game's code here; not the plugin).
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Every ease runs linear here.
    public enum Ease { Linear, InBack, OutBack, OutCubic }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, LocalAxisAdd }

    public abstract class Tween
    {
        internal float m_delay;
        internal int m_loops = 1;
        internal LoopType m_loopType;
        internal TweenCallback m_onComplete;
        internal bool m_done;
        float m_time;
        bool m_started;

        internal abstract float Duration { get; }
        internal abstract object Target { get; }
        internal abstract bool TargetGone { get; }
        protected abstract void Begin();
        protected abstract void Apply(float k);

        // Delay plus every loop; one pass when the loops are endless (as a sequence holds it).
        internal float Length
        {
            get { return m_delay + Duration * (m_loops < 0 ? 1 : m_loops); }
        }

        // Goes to time t since the tween began (delay included); true once the last loop ended.
        internal bool Goto(float t)
        {
            if (t < m_delay)
            {
                return false;
            }
            if (!m_started)
            {
                m_started = true;
                Begin();
            }
            float d = Duration;
            float p = t - m_delay;
            if (m_loops >= 0 && p >= d * m_loops)
            {
                Apply(m_loopType == LoopType.Yoyo && m_loops % 2 == 0 ? 0f : 1f);
                return true;
            }
            if (d <= 0f)
            {
                Apply(1f);
                return false;
            }
            int loop = (int)(p / d);
            float k = (p - loop * d) / d;
            Apply(m_loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - k : k);
            return false;
        }

        internal void Tick(float dt)
        {
            if (m_done)
            {
                return;
            }
            if (TargetGone)
            {
                m_done = true;
                return;
            }
            m_time += dt;
            if (Goto(m_time))
            {
                m_done = true;
                if (m_onComplete != null)
                {
                    m_onComplete();
                }
            }
        }

        internal void Kill()
        {
            m_done = true;
            TweenRunner.Remove(this);
        }
    }
}
