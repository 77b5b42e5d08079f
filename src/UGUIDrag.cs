using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Moves dragTarget to the pointer and, when releaseAutoBack, tweens it back to where the drag
/// began. A BaseTool on the same object drives it through BeginDrag/Drag/EndDrag, so the tool's
/// checks come first; without one it follows the pointer events itself.
/// </summary>
public class UGUIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Transform dragTarget;
    /// <summary>
    /// The point that hits targets; tools use dragTarget when it is null.
    /// </summary>
    public Transform triggerPos;
    public bool canDrag = true;
    public bool releaseAutoBack = true;

    public event System.Action<UGUIDrag> OnTweenOverAction;

    private Vector3 m_startPos;
    private bool m_isBacking;

    void Awake()
    {
        if (dragTarget == null)
        {
            dragTarget = transform;
        }
        m_startPos = dragTarget.localPosition;
    }

    private bool isSelfDriven
    {
        get { return canDrag && GetComponent<BaseTool>() == null; }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isSelfDriven) BeginDrag();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isSelfDriven) Drag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (isSelfDriven) EndDrag();
    }

    public void BeginDrag()
    {
        // Picked up on its way back: the return stops and the first start is kept.
        if (m_isBacking)
        {
            dragTarget.DOKill();
            m_isBacking = false;
        }
        else
        {
            m_startPos = dragTarget.localPosition;
        }
    }

    public void Drag(PointerEventData eventData)
    {
        Vector3 pos = eventData.position;
        if (Camera.main != null)
        {
            pos = Camera.main.ScreenToWorldPoint(pos);
        }
        pos.z = dragTarget.position.z;
        dragTarget.position = pos;
    }

    public void EndDrag()
    {
        if (releaseAutoBack) BackPosition();
    }

    public void BackPosition()
    {
        dragTarget.DOKill();
        m_isBacking = true;
        dragTarget.DOLocalMove(m_startPos, 0.3f).OnComplete(() =>
        {
            m_isBacking = false;
            if (OnTweenOverAction != null)
            {
                OnTweenOverAction(this);
            }
        });
    }

    public void ResetPosition()
    {
        dragTarget.DOKill();
        m_isBacking = false;
        dragTarget.localPosition = m_startPos;
    }
}
