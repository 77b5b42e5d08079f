// Stand-in for the Spine runtime's AnimationState, the tracks of a skeleton (runs the game's code here; not the plugin).
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        internal readonly object m_owner;
        readonly List<TrackEntry> m_tracks = new List<TrackEntry>();

        internal AnimationState(object owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// Any name is accepted here, unlike Spine, which throws when the skeleton data lacks that
        /// animation.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (m_tracks.Count <= trackIndex)
            {
                m_tracks.Add(null);
            }
            System.Console.WriteLine(((UnityEngine.Object)m_owner).name + " plays animation " + animationName + (loop ? " (loop)" : ""));
            return m_tracks[trackIndex] = new TrackEntry(loop);
        }

        public void ClearTracks()
        {
            m_tracks.Clear();
        }

        internal void Update(float delta)
        {
            for (int i = 0; i < m_tracks.Count; i++)
            {
                if (m_tracks[i] != null)
                {
                    m_tracks[i].Advance(delta);
                }
            }
        }
    }
}
