// Stand-in for Unity's UI Image (runs the game's code here; not the engine).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        float m_fillAmount = 1f;

        public float fillAmount
        {
            get { return m_fillAmount; }
            set { m_fillAmount = Mathf.Clamp01(value); }
        }

        // Sizes the rect to the sprite's pixel size; without a sprite it stays as it is.
        public void SetNativeSize()
        {
            if (sprite != null)
            {
                rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }
    }
}
