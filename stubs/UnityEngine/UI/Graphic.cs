// Stand-in for Unity's UI Graphic, the base of Text and Image (runs the game's code here; not the engine).
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }
}
