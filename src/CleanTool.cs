/*
 * Runs a pick-and-drop cleaning tool as a small state machine. A drag begins in CleanStart, aimed
 * at the original collider container. Touching an enabled collider hides that item and retargets
 * hover detection onto the plate (SpirteIn). Touching the plate then places the sprite and locks
 * input until the plate's callback hands the tool back. Each completed drop raises m_cleanedCount,
 * and when it equals cleanCount the tool finishes and reports to SpaUI. Ending a drag while still
 * carrying an item puts that item back.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening; 

public class CleanTool : CollisionTriggerTool
{
    /// <summary>
    /// Steps go None, CleanStart, SpirteIn, SpirtePlaced. CleanEnd is set whenever a drag ends, and
    /// clean ignores it, so hovers do nothing until the next drag begins.
    /// </summary>
    public enum CleanStep
    {
        None,
        CleanStart,
        SpirteIn,
        SpirtePlaced,
        CleanEnd,
    }

    [Header("plate")]
    public Plate plate;
    public Sprite MoveingSprite;
    public Sprite PlaceSprite;

    [Header("sound")]
    public string placeSoundPath = "Tools/place";
    public string cleanSoundPath;

    [SerializeField]
    private UnityEvent m_OnCatchSpriteEvent = new UnityEvent();

    /// <summary>
    /// 与盘子的触发点，默认为UGUIDrag的触发点
    /// </summary>
    [Tooltip("与盘子的触发点，默认为UGUIDrag的触发点")]
    public Transform toPlateTriggerPos;

    /// <summary>
    /// Number of completed drops needed to finish. onToPlate compares it with equality after each
    /// drop.
    /// </summary>
    public int cleanCount = 1;

    private Transform m_UGUIDragTriggerPos;
    private Transform m_originalTarget;
    private CleanStep m_cleanStep;
    private int m_cleanedCount;
    private Collider2D m_spriteToClean;
    private bool isFirstPaly;

    public UnityEvent OnCatchSpriteEvent
    {
        get { return m_OnCatchSpriteEvent; }
    }

    public CleanStep cleanStep
    {
        get { return m_cleanStep; }
    }

    protected override void Start()
    {
        base.Start();
        isFirstPaly = true;
        // Keeps the starting container and drag trigger so each new drag can switch back to them
        // after a previous pick moved both toward the plate.
        m_originalTarget = collidersContainer;
        m_UGUIDragTriggerPos = m_drag.triggerPos;
        plate.showSetSpriteEffect = true;
        plate.OnShowEnd += OnShowEnd;
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (Collider2D col in hoverObjs)
        {
            if (col.enabled)
            {
                clean(col);
                break;
            }
        }
    }

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        if (isFirstPaly)
        {
            AudioManager.Instance.PlaySoundEffect("Sound/Lv2/2 - Your eyebrows are just like the weed in");
            isFirstPaly = false;
        }
        // Points hover detection back at the items and clears any stale pick before the base drag
        // begins.
        setTarget(m_originalTarget);
        m_spriteToClean = null;
        base.OnDragToolBegin(drag, eventData);
        m_cleanStep = CleanStep.CleanStart;
        m_drag.triggerPos = m_UGUIDragTriggerPos;
        plate.ShowPlate();
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);

        m_cleanStep = CleanStep.CleanEnd;
        if (m_spriteToClean != null)
        {
            // The drag ended mid-carry, so the hidden item's collider and object are restored and
            // it can be picked again.
            m_spriteToClean.enabled = true;
            m_spriteToClean.gameObject.SetActive(true);
            m_spriteToClean = null;
        }

        plate.HidePlate();
    }

    private void OnShowEnd()
    {
        // Covers the case where the plate finishes showing after the pick. When the plate had
        // already finished, clean shows the indicators itself.
        if (m_cleanStep == CleanStep.SpirteIn)
        {
            removeIndicators();
            showIndicators();
        }
    }

    protected virtual void clean(Collider2D col)
    {
        if (m_cleanStep == CleanStep.CleanStart)
        {
            SpaUI._instance.RoleSad();
            onCatchSprite(col);
            // The carrying sprite replaces the default image and is resized to its own size.
            tool_default_Image.sprite = MoveingSprite;
            tool_default_Image.SetNativeSize();
            removeIndicators();
            // From here hover detection checks the plate, so the next touch enters the SpirteIn
            // branch.
            setTarget(plate.transform);
            if(plate.isShowing && plate.isShowEnd){
                showIndicators();
                }
            m_cleanStep = CleanStep.SpirteIn;
            col.gameObject.SetActive(false);
            // m_cleanedCount counts completed drops, so this sound plays when the third item is
            // picked.
            if(m_cleanedCount == 2){
             AudioManager.Instance.PlaySoundEffect("Sound/Common/Ouch");
            }
            m_spriteToClean = col;

            // Optional separate trigger point for reaching the plate. The next drag begin restores
            // the drag's own trigger.
            if (toPlateTriggerPos != null)
            {
                m_drag.triggerPos = toPlateTriggerPos;
            }
            AudioManager.Instance.PlaySoundEffect(cleanSoundPath);
        }
        else if (m_cleanStep == CleanStep.SpirteIn)
        {
            onSpirtePlaced(m_spriteToClean);
            m_spriteToClean = null;
            // Input stays locked while the plate places the sprite. onToPlate, passed to
            // setSpriteInPlate, turns it back on.
            SetDragEnable(false);
            SetTouchEnable(false);
            tool_default_Image.gameObject.SetActive(false);

            removeIndicators();
            m_cleanStep = CleanStep.SpirtePlaced;
            plate.setSpriteInPlate(PlaceSprite, onToPlate);

            AudioManager.Instance.PlaySoundEffect(placeSoundPath);
        }
    }

    protected virtual void onCatchSprite(Collider2D col)
    {
        m_OnCatchSpriteEvent.Invoke();
    }

    protected virtual void onSpirtePlaced(Collider2D col)
    {
    }

    private void onToPlate()
    {
        tool_default_Image.gameObject.SetActive(true);
        m_drag.BackPosition();
        SetDragEnable(true);
        SetTouchEnable(true);
        plate.HidePlate();
        
        m_cleanedCount++;

        // With cleanCount 3, the third completed drop finishes the tool, locks input and reports
        // its name to SpaUI.
        if (m_cleanedCount == cleanCount)
        {
            finishTool();
            SetDragEnable(false);
            SetTouchEnable(false);
            m_drag.enabled = false;
            SpaUI._instance.CheckFinish(gameObject.name);
        }
    }

    private void setTarget(Transform target)
    {
        collidersContainer = target;
        updateContainer();
    }

    /// <summary>
    /// Every child of the original container is reactivated because picked items were hidden with
    /// SetActive(false).
    /// </summary>
    public override void ResetStatus()
    {
        base.ResetStatus();
        plate.HidePlate();
        if (m_originalTarget != null)
        {
            m_originalTarget.gameObject.SetActive(true);
            for (int i = 0; i < m_originalTarget.childCount; i++)
            {
                m_originalTarget.GetChild(i).gameObject.SetActive(true);
            }
        }

        m_cleanStep = CleanStep.None;
        m_cleanedCount = 0;
    }
}
