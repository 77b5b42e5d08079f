using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A tool the player drags or taps. The pointer events come here and become the On…Tool hooks; the
/// UGUIDrag on the same object (m_drag) is moved from here, so a refused or stopped tool never moves.
/// A tap is a click without a drag.
/// </summary>
public class BaseTool : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    /// <summary>
    /// What finishTool shows at the tool: nothing, or the tool-star effect.
    /// </summary>
    public enum FinishParticles
    {
        None,
        ToolStar,
    }

    public Image tool_default_Image;
    public ParticleSystem dragingParticle;
    public FinishParticles finishParticles = FinishParticles.None;

    [SerializeField]
    private string m_toolName;
    [SerializeField]
    protected UnityEvent m_OnToolStart = new UnityEvent();
    [SerializeField]
    protected UnityEvent m_OnToolEnd = new UnityEvent();

    protected UGUIDrag m_drag;
    protected Sprite m_tool_default_sprite;
    // True from an accepted drag begin to its end.
    protected bool m_isDragTool;
    private bool m_dragEnable = true;
    private bool m_touchEnable = true;

    public event System.Action<BaseTool> OnFinished;
    /// <summary>
    /// Asked before a drag or tap starts; any handler answering false refuses it.
    /// </summary>
    public event System.Func<BaseTool, bool> toolEnableCheckHandler;

    /// <summary>
    /// The name UIController.getTool looks up; the object's name when none is set.
    /// </summary>
    public string toolName
    {
        get { return string.IsNullOrEmpty(m_toolName) ? name : m_toolName; }
        set { m_toolName = value; }
    }

    private bool isDragEnable
    {
        get { return m_touchEnable && m_dragEnable && m_drag.enabled && m_drag.canDrag; }
    }

    void Awake()
    {
        m_drag = GetComponent<UGUIDrag>();
        if (m_drag == null)
        {
            m_drag = gameObject.AddComponent<UGUIDrag>();
        }
        m_drag.OnTweenOverAction += OnDragToolTweenOver;
        if (tool_default_Image != null)
        {
            m_tool_default_sprite = tool_default_Image.sprite;
        }
    }

    protected virtual void Start()
    {
    }

    private bool isToolEnable()
    {
        if (!m_touchEnable) return false;
        if (toolEnableCheckHandler != null)
        {
            foreach (System.Func<BaseTool, bool> check in toolEnableCheckHandler.GetInvocationList())
            {
                if (!check(this)) return false;
            }
        }
        return true;
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        if (!isDragEnable || !isToolEnable()) return;
        m_isDragTool = true;
        m_drag.BeginDrag();
        OnDragToolBegin(m_drag, eventData);
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        // Stops following at once when the tool or its drag is turned off mid-drag.
        if (!m_isDragTool || !isDragEnable) return;
        m_drag.Drag(eventData);
        OnDragTool(m_drag, eventData);
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        if (!m_isDragTool) return;
        m_isDragTool = false;
        // A tool turned off mid-drag sends itself back when it needs to.
        if (isDragEnable) m_drag.EndDrag();
        OnDragToolEnd(m_drag, eventData);
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (!m_isDragTool && isToolEnable()) OnClickTool();
    }

    protected virtual void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        showIndicators();
    }

    protected virtual void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {
    }

    protected virtual void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        removeIndicators();
    }

    /// <summary>
    /// Back at rest after a return tween: the tool shows its resting sprite again.
    /// </summary>
    protected virtual void OnDragToolTweenOver(UGUIDrag drag)
    {
        if (tool_default_Image != null && tool_default_Image.sprite != m_tool_default_sprite)
        {
            tool_default_Image.sprite = m_tool_default_sprite;
            tool_default_Image.SetNativeSize();
        }
    }

    protected virtual void OnClickTool()
    {
    }

    public virtual void finishTool()
    {
        if (finishParticles != FinishParticles.None)
        {
            showToolParticles(transform.position);
        }
        if (OnFinished != null)
        {
            OnFinished(this);
        }
    }

    public void SetDragEnable(bool enable)
    {
        m_dragEnable = enable;
    }

    public void SetTouchEnable(bool enable)
    {
        m_touchEnable = enable;
    }

    /// <summary>
    /// Puts the tool back as it started: usable again, at rest, with its resting sprite.
    /// </summary>
    public virtual void ResetStatus()
    {
        m_dragEnable = m_touchEnable = true;
        m_isDragTool = false;
        m_drag.enabled = m_drag.canDrag = true;
        ResetAnim();
    }

    public void ResetAnim()
    {
        m_drag.ResetPosition();
        if (tool_default_Image != null)
        {
            tool_default_Image.gameObject.SetActive(true);
            tool_default_Image.sprite = m_tool_default_sprite;
        }
    }

    public virtual void OnLevelDone()
    {
    }

    public virtual void showIndicators()
    {
    }

    protected void showIndicator(Collider2D col)
    {
        if (Indicators.Instance != null)
        {
            Indicators.Instance.showIndicator(col.transform.position, col.name);
        }
    }

    protected void removeIndicator(string indicatorName)
    {
        if (Indicators.Instance != null)
        {
            Indicators.Instance.removeIndicator(indicatorName);
        }
    }

    protected void removeIndicators()
    {
        if (Indicators.Instance != null)
        {
            Indicators.Instance.removeIndicators();
        }
    }

    /// <summary>
    /// The shine sound and the small-star effect at pos, under the root Canvas.
    /// </summary>
    protected void showToolParticles(Vector3 pos)
    {
        AudioManager.Instance.PlaySoundEffect("Sound/UI/shiny");
        GameObject prefab = Resources.Load<GameObject>("Particle/1toolstar");
        GameObject canvas = GameObject.Find("/Canvas");
        if (prefab == null || canvas == null) return;
        GameObject obj = Instantiate(prefab);
        obj.transform.SetParent(canvas.transform, false);
        obj.transform.position = pos;
    }
}
