/*
 * Makes a button start hidden at zero scale and pop up to its own size, overshooting by toScale1,
 * whenever EVENT_UI_BUTTON_SHOW is broadcast. It listens only while enabled.
 */
using DG.Tweening;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public const string EVENT_UI_BUTTON_SHOW = "event_ui_button_show";

    public float delay;
    public float toScale1 = 1.2f;

    private Vector3 m_localScale;

    public static void ShowUIButton()
    {
        Messenger.DispatchEvent(EVENT_UI_BUTTON_SHOW);
    }
    private void OnEnable()
    {
        Messenger.AddListener(EVENT_UI_BUTTON_SHOW, OnButotnShow);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener(EVENT_UI_BUTTON_SHOW, OnButotnShow);
    }

    private void OnButotnShow()
    {
        // DOKill together with SetTarget ties the sequence to the transform, so a repeat broadcast
        // cancels a pop in progress before starting a new one.
        transform.DOKill();
        var seq = DOTween.Sequence();
        // With toScale1 at 1.2 and a scale of 1, the button grows to 1.2 in 0.5 s, then settles
        // back to 1 in 0.2 s.
        seq.Append(transform.DOScale(m_localScale * toScale1, 0.5f));
        seq.Append(transform.DOScale(m_localScale, 0.2f));
        seq.SetTarget(transform);
        seq.SetDelay(delay).Play().OnComplete(()=>{
            //show done
        });
    }

	void Start ()
    {
        // m_localScale is captured here, so a broadcast that arrives between OnEnable and Start
        // scales the button toward zero.
        m_localScale = transform.localScale;
        transform.localScale = Vector3.zero;
    }
}
