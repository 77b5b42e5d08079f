// Stand-in for the Unity engine's 2D physics queries: Physics2D and Collider2D as boxes (runs the game's code here; not the engine).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 c = transform.position + Vector3.Scale(offset, s);
                return new Bounds(c, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f));
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            return bounds.Contains(point);
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// layerMask is ignored, so colliders on every layer are returned; Unity's Physics2D
        /// filters the results by it.
        /// </summary>
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = ~0)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Component c in EngineLoop.s_components)
            {
                if (c is Collider2D col && col.enabled && !col.m_destroyed && col.gameObject.activeInHierarchy && col.OverlapPoint(point))
                {
                    hits.Add(col);
                }
            }
            return hits.ToArray();
        }
    }
}
