// Stand-in for the Spine runtime's TrackEntry, one animation playing on a track (runs the game's code here; not the plugin).
namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public class TrackEntry
    {
        // Every animation lasts this long here (seconds of skeleton time).
        internal const float Length = 1f;

        readonly bool m_loop;
        float m_time;
        int m_completes;

        // Raised each time the animation has played through; once for a one-shot.
        public event TrackEntryDelegate Complete;

        internal TrackEntry(bool loop)
        {
            m_loop = loop;
        }

        internal void Advance(float delta)
        {
            if (!m_loop && m_completes > 0)
            {
                return;
            }
            m_time += delta;
            while (m_time >= (m_completes + 1) * Length && (m_loop || m_completes == 0))
            {
                m_completes++;
                if (Complete != null)
                {
                    Complete(this);
                }
            }
        }
    }
}
