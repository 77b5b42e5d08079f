/*
 * Paints on a render texture along the drag and measures coverage by marking checkpoint children
 * of the tool's colliders as the trigger point reaches them. The total is the number of children
 * under all colliders at Start. Each hover check marks at most one new child and then calls
 * CheckSuccess, which subclasses override to compare m_coverCount with m_totalCount. ResetStatus
 * clears the marks and the cover count but keeps the total.
 */
using System.Collections.Generic;
using UnityEngine;

public class PainterTool : CollisionTriggerTool
{
    public RenderTexturePainter paintCanva;

    public float checkGridSize = 0.3f;

    /// <summary>
    /// Keys are a checkpoint's world x and y joined with a dash, so a checkpoint that moves gets a
    /// new key.
    /// </summary>
    public Dictionary<string, bool> pointsDictionary;

    protected int m_totalCount;
    protected int m_coverCount;

    public Collider2D[] checkCollider;

    protected override void Start()
    {
        base.Start();
        m_totalCount = 0;
        m_coverCount = 0;
        pointsDictionary = new Dictionary<string, bool>();
        foreach (Collider2D c in colliders)
        {
            m_totalCount += c.transform.childCount;
        }
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        // Only the first enabled hovered collider is checked per call, at the trigger point or,
        // without one, at the drag target.
        foreach (Collider2D c in hoverObjs)
        {
            if (c.enabled)
            {
                checkPoint(c, (m_drag.triggerPos != null ? m_drag.triggerPos : m_drag.dragTarget).position);
                break;
            }
        }
    }

    protected override void OnDragTool(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragTool(drag, eventData);
        Transform drawPoint = m_drag.triggerPos != null ? m_drag.triggerPos : m_drag.dragTarget;
        // The canvas takes screen coordinates, so the world point is projected through the main
        // camera.
        paintCanva.Drawing(Camera.main.WorldToScreenPoint(drawPoint.position));
    }

    protected override void OnDragToolEnd(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        paintCanva.EndDraw();
    }

    public override void ResetStatus()
    {
        base.ResetStatus();
        pointsDictionary.Clear();
        m_coverCount = 0;
    }

    public void SetPaintTexture(Texture tex)
    {
        paintCanva.sourceTexture = tex;
    }

    protected virtual void checkPoint(Collider2D col, Vector3 trigerPos)
    {
        for (int i = 0; i < col.transform.childCount; i++)
        {
            Vector3 pos = col.transform.GetChild(i).position;
            string key = pos.x + "-" + pos.y;

            // A child counts once it is within checkGridSize world units of the trigger point.
            // With 0.3, a child 0.25 away is marked and one 0.35 away is not.
            if (!pointsDictionary.ContainsKey(key) && Vector2.Distance(pos, trigerPos) < checkGridSize)
            {
                pointsDictionary[key] = true;
                m_coverCount++;

                CheckSuccess();

                // Even when several unmarked children are in reach, only the first in child order
                // is counted on this call.
                break;
            }
        }
    }

    protected virtual void CheckSuccess() { }
}
