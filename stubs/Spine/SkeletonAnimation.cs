// Stand-in for the Spine runtime's SkeletonAnimation component (runs the game's code here; not the plugin).
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public float timeScale = 1f;
        AnimationState m_state;
        Skeleton m_skeleton;

        // Owned per component, so a copied component gets its own tracks.
        public AnimationState state
        {
            get
            {
                if (m_state == null || !ReferenceEquals(m_state.m_owner, this))
                {
                    m_state = new AnimationState(this);
                }
                return m_state;
            }
        }

        public Skeleton skeleton
        {
            get { return m_skeleton ?? (m_skeleton = new Skeleton()); }
        }

        void Update()
        {
            state.Update(Time.deltaTime * timeScale);
        }
    }
}
