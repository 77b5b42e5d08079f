/*
 * Base class for show and disappear animations. Subclasses override show and disAppear and call
 * showEnd or disAppearEnd to raise the completion events. While enabled, each instance listens for
 * the shared UI-disappear message, so one DisAppearUI call makes every enabled effect with
 * showDisAppearEffect set run disAppear after its own disappearDelay.
 */
using UnityEngine;
using System.Collections;

/**
 * TweenAndEffect 基类
*/
public class Effect : MonoBehaviour
{
    public bool autoShow = true;
    public Transform effectTarget;

    /**
	延时多久执行 单位：秒
	*/
    public float delay;
    public float disappearDelay;

    /**
	是否显示消失时 特效
	*/
    public bool showDisAppearEffect = true;

    /**     
        广播 在界面上，所有的特效都消失 播放的事件名字
    */
    public const string EVENT_UI_DISAPPEAR_EFFECT = "event_ui_disappear_effect";
    public event System.Action OnShowEnd;
    public event System.Action OnDisAppearEnd;

    /// <summary>
    /// Subscription follows the enabled state; an override that skips the base call would miss or
    /// keep receiving DisAppearUI broadcasts.
    /// </summary>
    protected virtual void OnEnable()
    {
        Messenger.AddListener(EVENT_UI_DISAPPEAR_EFFECT, OnDisAppear);
    }

    protected virtual void OnDisable()
    {
        Messenger.RemoveListener(EVENT_UI_DISAPPEAR_EFFECT, OnDisAppear);
    }

	/**
		调用 界面上 所有的特效都消失
	 */
    public static void DisAppearUI()
    {
        Messenger.DispatchEvent(EVENT_UI_DISAPPEAR_EFFECT);
    }

    private void OnDisAppear()
    {
        if (!showDisAppearEffect)
            return;

        delayDisAppear(disappearDelay);
    }

    protected virtual void Start()
    {

    }

	/**
		显示 动画
	 */
    public virtual void show()
    {
    }

	/// <summary>
	/// Times of 0.01 s or less call show in the same frame. Longer delays wait in a coroutine,
	/// which Unity stops if the object is deactivated first, so show then never runs.
	/// </summary>
	public void delayShow(float time) 
	{
		if (time > 0.01) {
			StartCoroutine(doDelayShow(time));
        }
		else
			show();
	}

    IEnumerator doDelayShow(float time)
    {
        yield return new WaitForSeconds(time);
        show();
    }
    /**
		消失 动画
	 */
    public virtual void disAppear()
    {
    }

	/// <summary>
	/// Uses the same threshold as delayShow. Show and disappear coroutines are independent, so a
	/// disappear can start while a delayed show is still pending.
	/// </summary>
	public void delayDisAppear(float time) 
	{
		if (time > 0.01) {
			StartCoroutine(doDelayDisAppear(time));
		}
		else
			disAppear();
	}

    IEnumerator doDelayDisAppear(float time)
    {
        yield return new WaitForSeconds(time);

        disAppear();
    }

    /**
	显示效果完成时调用（子类调用）
	 */
    protected void showEnd()
    {
        if (OnShowEnd != null)
            OnShowEnd.Invoke();
    }

    /**
	消失效果完成时调用（子类调用）
	 */
    protected void disAppearEnd()
    {
        if (OnDisAppearEnd != null)
            OnDisAppearEnd.Invoke();
    }

}
