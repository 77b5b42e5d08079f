// Stand-in for Unity's Renderer and SpriteRenderer (runs the game's code here; not the engine).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        // World bounds: the sprite's bounds scaled and moved by the transform (rotation ignored).
        public Bounds bounds
        {
            get
            {
                var p = transform.position;
                if (sprite == null)
                {
                    return new Bounds(p, Vector3.zero);
                }
                var b = sprite.bounds;
                var s = transform.lossyScale;
                var size = new Vector3(Mathf.Abs(b.size.x * s.x), Mathf.Abs(b.size.y * s.y), Mathf.Abs(b.size.z * s.z));
                return new Bounds(new Vector3(p.x + b.center.x * s.x, p.y + b.center.y * s.y, p.z), size);
            }
        }
    }
}
