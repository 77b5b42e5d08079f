// Stand-in for the Spine runtime's SkeletonGraphic UI component (runs the game's code here; not the plugin).
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        AnimationState m_state;

        // Owned per component, so a copied component gets its own tracks.
        public AnimationState AnimationState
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

        void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }
    }
}
