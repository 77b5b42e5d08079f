using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A tool that acts on colliders: while it is dragged, the enabled colliders under its trigger
/// point are passed to OnToolHover, whenever there is at least one.
/// </summary>
public class CollisionTriggerTool : BaseTool
{
    public Transform collidersContainer;
    public Collider2D[] colliders = new Collider2D[0];

    protected override void Start()
    {
        base.Start();
        updateContainer();
    }

    /// <summary>
    /// Re-reads the colliders under collidersContainer; without a container they are kept.
    /// </summary>
    protected void updateContainer()
    {
        if (collidersContainer != null)
        {
            colliders = collidersContainer.GetComponentsInChildren<Collider2D>();
        }
    }

    protected override void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragTool(drag, eventData);
        Vector3 point = (drag.triggerPos != null ? drag.triggerPos : drag.dragTarget).position;
        List<Collider2D> hits = new List<Collider2D>();
        foreach (Collider2D col in colliders)
        {
            if (isOn(col) && col.OverlapPoint(point))
            {
                hits.Add(col);
            }
        }
        if (hits.Count > 0)
        {
            OnToolHover(hits.ToArray());
        }
    }

    protected virtual void OnToolHover(Collider2D[] hoverObjs)
    {
    }

    public override void showIndicators()
    {
        foreach (Collider2D col in colliders)
        {
            if (isOn(col))
            {
                showIndicator(col);
            }
        }
    }

    private static bool isOn(Collider2D col)
    {
        return col != null && col.enabled && col.gameObject.activeInHierarchy;
    }
}
