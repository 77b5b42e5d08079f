// Stand-in for the Bones2D plugin's Slot, a body part that shows one of its displays (runs the game's code here; not the plugin).
using UnityEngine;

namespace Bones2D
{
    public class Slot : MonoBehaviour
    {
        int m_displayIndex;

        // Shows the child at this index and hides the others.
        public int displayIndex
        {
            get { return m_displayIndex; }
            set
            {
                m_displayIndex = value;
                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).gameObject.SetActive(i == value);
                }
            }
        }
    }
}
