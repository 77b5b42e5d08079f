// Stand-in for Unity's Sprite (runs the game's code here; not the engine).
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        // In pixels from the rect's bottom-left corner, as the engine keeps it.
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        // A blank placeholder (e.g. from Resources.Load): 100x100 px, centred, 1x1 unit.
        protected Sprite()
            : this(null, new Rect(0, 0, 100, 100), new Vector2(50, 50), 100f)
        {
        }

        Sprite(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            this.texture = texture;
            this.rect = rect;
            this.pivot = pivot;
            this.pixelsPerUnit = pixelsPerUnit;
        }

        // Local bounds in world units, around the pivot.
        public Bounds bounds
        {
            get
            {
                var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
                var center = new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0);
                return new Bounds(center, size);
            }
        }

        // pivot is normalized (0..1) in the rect, as the game passes it.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            var sprite = new Sprite(texture, rect, new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit);
            sprite.name = texture != null ? texture.name : "";
            return sprite;
        }
    }
}
