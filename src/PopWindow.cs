using UnityEngine;
using DG.Tweening;

/// <summary>
/// Base of every pop-up. PopWindowMgr opens it with an animation that ends in OnOpened; Close plays
/// it backwards, then OnClosed, the close callback, and destroys the window.
/// </summary>
public class PopWindow : MonoBehaviour
{
    System.Action m_onClose;
    bool m_closing;

    /// <summary>
    /// Only a hook: the open animation is started by PopWindowMgr, so overrides need not call it.
    /// </summary>
    public virtual void Start()
    {
    }

    public void Show(WindowAnimationType type, System.Action onOpened, System.Action onClose)
    {
        m_onClose = onClose;
        // ScaleFromCenter, the only type: grows from nothing to full size in 0.3 s.
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.3f).OnComplete(() =>
        {
            OnOpened();
            if (onOpened != null)
            {
                onOpened();
            }
        });
    }

    /// <summary>
    /// Later calls while closing do nothing, so the callbacks run once.
    /// </summary>
    public void Close()
    {
        if (m_closing)
        {
            return;
        }
        m_closing = true;
        // Stops an open animation still running, so OnOpened never follows a close.
        transform.DOKill();
        transform.DOScale(Vector3.zero, 0.3f).OnComplete(() =>
        {
            OnClosed();
            if (m_onClose != null)
            {
                m_onClose();
            }
            Destroy(gameObject);
        });
    }

    protected virtual void OnOpened()
    {
    }

    protected virtual void OnClosed()
    {
    }
}
