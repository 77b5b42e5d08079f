// Stand-in for Unity's UI Slider (runs the game's code here; not the engine).
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float m_value;

        public float value
        {
            get { return m_value; }
            set { m_value = Mathf.Clamp(value, 0f, 1f); }
        }
    }
}
