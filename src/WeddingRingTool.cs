/*
 * Drag tool that, once it touches any target, locks itself and returns home. When the return tween
 * ends, it opens the second panel named by secondToolName. A Diamond tool brings the desk back on
 * every hover, and a Stone tool also shows the desk once it hits.
 */
using UnityEngine;
using UnityEngine.UI;
public class WeddingRingTool : CollisionTriggerTool {
    public enum WeddingToolType
    {
        Stone,Ring,Diamond
    }
    public string secondToolName;
    public WeddingToolType type;
    protected override void Start()
    {
        base.Start();
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        if(type==WeddingToolType.Diamond)
        {
            WeddingRingUI._instance.ShowDeskAndHideBox();
        }
        if(hoverObjs.Length>=1)
        {
            SetDragEnable(false);
            SetTouchEnable(false);
            // The handler is added before BackPosition so the panel opens when this return tween
            // completes.
            m_drag.OnTweenOverAction+=ShowSecondPanel;
            m_drag.BackPosition ();
            removeIndicators();
            if(type==WeddingToolType.Stone)
            {
                WeddingRingUI._instance.ShowDesk();
            }
        }
    }
    void ShowSecondPanel(UGUIDrag drag)
    {
        WeddingRingUI._instance.ShowSecondPanel(secondToolName);
    }
}
