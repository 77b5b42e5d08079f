/*
 * Drag tool that scrubs foam away. On each drag move it clears foam within clearRadius of the drag
 * trigger point on every linked foam tool, and it finishes once all of them report empty. The
 * shower particle plays from drag start until the drag's end tween completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class FoamCleanToolNoHand : BaseTool
{
    [Space]
    [Header("Foam Clean Tool")]
    public ParticleSystem showerParticle;
    public FoamToolNoHand[] foamTools;
    public float clearRadius = 0.2f;

    #region cover
    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);

        if (showerParticle)
        {
            showerParticle.Play();
        }
        
        m_OnToolStart.Invoke();
    }

    protected override void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragTool(drag, eventData);

        // This check repeats on every drag move, so finishTool is called again on each move after
        // the last foam is gone.
        if (RemoveFoams())
        {
            finishTool();
        }
    }

    /// <summary>
    /// Clears every tool on each call instead of stopping at the first one still holding foam, so
    /// one stroke can clear several areas. An empty foamTools array returns true at once.
    /// </summary>
    protected bool RemoveFoams()
    {
        var allRemoved = true;
        for (var i=0; i<foamTools.Length; i++)
        {
            foamTools[i].RemoveFoam(m_drag.triggerPos.position, clearRadius);
            if (!foamTools[i].isCleared())
            {
                allRemoved = false;
            }
        }

        return allRemoved;
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        
        m_OnToolEnd.Invoke();
    }

    protected override void OnDragToolTweenOver(UGUIDrag drag)
    {
        base.OnDragToolTweenOver(drag);

        if (showerParticle)
        {
            showerParticle.Stop();
        }
    }
    #endregion
}
