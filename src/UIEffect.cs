/*
 * Slides a target transform with DOTween from an offset start point to a computed screen position,
 * and back out on disappear. Start resolves effectTarget (defaulting to this transform), computes
 * the target position, derives the appear position from it and snaps the target there. When
 * autoShow is set, it then schedules show through the base-class delay. Both positions are cached
 * once at Start, so later screen or parent changes are not picked up.
 */
using UnityEngine;
using DG.Tweening;

public class UIEffect : Effect
{
    public AppearDirection appearDirection;
    public TargetType targetType;
    public DisAppearType disAppearType = DisAppearType.AppearPoint;
    public Vector2 targetOffset = Vector2.zero;
    public float appearOffset = 1.0f;
    public Ease easeShow = Ease.InBack;
    public Ease easeDisappear;
    public float tweenTime = 0.5f;
    public float tweenTimeDisappear = 0.5f;
    public bool disAppearAffterEffect = true;
    public bool showMoveBackEffect;
    /// <summary>
    /// Set only in Start and read by show and disAppear; a show before Start would tween toward the
    /// default Vector3.zero.
    /// </summary>
    private Vector3 m_targetPos;
    private Vector3 m_appearPos;

    protected Vector3 targetPos
	{
        get { return m_targetPos; }
    }

    protected Vector3 appearPos
	{
        get { return m_appearPos; }
    }

    protected override void Start()
    {
        if (effectTarget == null)
            effectTarget = transform;

        m_targetPos = getTargetPosition();
        m_appearPos = getAppearPosition(m_targetPos);
        effectTarget.position = m_appearPos;
        
        if (autoShow)
            delayShow(delay);
    }

    /// <summary>
    /// Offsets one axis by appearOffset in world units: Left subtracts from x, Right adds to x, Up
    /// adds to y. Center starts from world x 0, y 0 and keeps z. None starts at the target itself,
    /// so nothing visibly slides. Example: target (2, 1), Right, offset 1 gives (3, 1).
    /// </summary>
    private Vector3 getAppearPosition(Vector3 targetPos)
    {
        Vector3 appearPosition = targetPos;
        switch (appearDirection)
	    {
		    case AppearDirection.Left:
                appearPosition.x = targetPos.x - appearOffset;
                break;
            case AppearDirection.Right:
                appearPosition.x = targetPos.x + appearOffset;
                break;
            case AppearDirection.Center:
                appearPosition.x = 0;
                appearPosition.y = 0;
                break;
            case AppearDirection.Up:
                appearPosition.y = targetPos.y + appearOffset;
                break;
       }
        return appearPosition;
    }

    /// <summary>
    /// Takes a screen anchor for the chosen TargetType and adds targetOffset scaled by the parent's
    /// local scale. That scale comes from this component's parent even when effectTarget is another
    /// transform. Example: CENTER at (0, 0), offset (1, 2), parent scale 0.5 gives (0.5, 1). z
    /// always comes from effectTarget.
    /// </summary>
    private Vector3 getTargetPosition()
    {
        Vector3 targetPos = effectTarget.position;

        switch (targetType)
        {
            case TargetType.CURRENT:
                targetPos = effectTarget.position;
                break;
	        case TargetType.CENTER:
                targetPos = Native2dScreenUtil.GetScreenCenter();
                break;
            case TargetType.TOP:
                targetPos = Native2dScreenUtil.GetScreenTopCenter();
                break;
            case TargetType.BOTTOM:
                targetPos = Native2dScreenUtil.GetScreenBottomCenter();
                break;
            case TargetType.LEFT:
                targetPos = Native2dScreenUtil.GetScreenMiddleLeft();
                break;
            case TargetType.RIGHT:
                targetPos = Native2dScreenUtil.GetScreenMiddleRight();
                break;
            case TargetType.TOP_LEFT:
                targetPos = Native2dScreenUtil.GetScreenTopLeft();
                break;
            case TargetType.TOP_RIGHT:
                targetPos = Native2dScreenUtil.GetScreenTopRight();
                break;
            case TargetType.BOTTOM_LEFT:
                targetPos = Native2dScreenUtil.GetScreenBottomLeft();
                break;
            case TargetType.BOTTOM_RIGHT:
                targetPos = Native2dScreenUtil.GetScreenBottomRight();
                break;
        }

		float scaleX = 1.0f;
        float scaleY = 1.0f;
		if(transform.parent)
		{
			scaleX = transform.parent.localScale.x;
			scaleY = transform.parent.localScale.y;
		}
		
		targetPos.x += targetOffset.x * scaleX;
        targetPos.y += targetOffset.y * scaleY;
        targetPos.z = effectTarget.position.z;
        return targetPos;
    }

    /// <summary>
    /// With showMoveBackEffect it runs the eased move, then 0.2 s past the target by 10% of the
    /// appear-to-target offset, then 0.1 s back. Example: appear (0, 5) and target (0, 0) overshoot
    /// to (0, -0.5). Without it, the single move ignores easeShow and uses DOTween's default ease.
    /// </summary>
    public override void show()
    {
        if (showMoveBackEffect)
        { 
            Sequence seq = DOTween.Sequence();
            Vector3 moveAheadPos = m_targetPos;
            Vector3 offset = m_targetPos - m_appearPos;
            moveAheadPos = m_targetPos + new Vector3(offset.x * 0.1f, offset.y * 0.1f, 0);

            seq.Append(
                effectTarget.DOMove(m_targetPos, tweenTime).SetEase(easeShow));
            seq.Append(
                effectTarget.DOMove(moveAheadPos, 0.2f));
            seq.Append(
                effectTarget.DOMove(m_targetPos, 0.1f));
            seq.Play().OnComplete(() =>
            {
                showEnd();
            });
        }
        else
        {
            effectTarget.DOMove(m_targetPos, tweenTime).OnComplete(() =>
            {
                showEnd();
            });
        }
    }

    /// <summary>
    /// On completion it deactivates effectTarget's object only if disAppearAffterEffect is set;
    /// this override raises no end event.
    /// </summary>
    public override void disAppear()
    {
        Vector3 disAppearPos = getDisAppearPosition(m_appearPos, m_targetPos);
        effectTarget.DOMove(disAppearPos, tweenTimeDisappear).SetEase(easeDisappear).OnComplete(() =>
        {
            if (disAppearAffterEffect)
                effectTarget.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// AppearPoint returns to the start. OppositeAppearPoint mirrors the start through the target,
    /// e.g. appear (3, 1) and target (2, 1) exit at (1, 1). None keeps the current position, so the
    /// tween does not move.
    /// </summary>
    private Vector3 getDisAppearPosition(Vector3 appearPos, Vector3 targetPos)
    {
        Vector3 disAppearPos = effectTarget.position;
        switch (disAppearType)
        {
            case DisAppearType.AppearPoint:
                disAppearPos = appearPos;
                break;
            case DisAppearType.OppositeAppearPoint:
                Vector3 offset = targetPos - appearPos;
                disAppearPos = targetPos + offset;
                break;
        }
        return disAppearPos;
    }

    public enum AppearDirection
    {
        None, Left, Right, Center, Up
    }

    public enum DisAppearType
    {
        None, AppearPoint, OppositeAppearPoint
    }

    /// <summary>
    /// None matches no case and keeps effectTarget's current position, like CURRENT.
    /// </summary>
    public enum TargetType
    {
        None, CURRENT, CENTER, TOP, BOTTOM, LEFT, RIGHT, TOP_LEFT, TOP_RIGHT, BOTTOM_LEFT, BOTTOM_RIGHT
    }
}
