// Stand-in for Unity's UI Slider (runs the game's code here; not the engine).
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float minValue = 0f;
        public float maxValue = 1f;
        float m_value;

        public float value
        {
            get { return m_value; }
            set { m_value = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}
