/*
 * A draggable vegetable: on any hover, it hides itself if JuicerManager accepts its index,
 * otherwise it returns to its place. It shows no indicators.
 */
using UnityEngine;

public class Vegetabel : CollisionTriggerTool
{
    public int index;

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        if(JuicerManager._instance.DragVegetable(index))
        {
            gameObject.SetActive(false);
        }
        else
        {
            m_drag.BackPosition();
        }
    }

    public override void showIndicators()
    {
    }
}
