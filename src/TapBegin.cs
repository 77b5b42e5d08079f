using UnityEngine;
using System;
using DG.Tweening; 

public class TapBegin : MonoBehaviour 
{
    public Transform content;

    public event Action OnTagBegin;

	void Start () 
	{
	
	}

    /// <summary>
    /// Shows the tap prompt and pulses content down to 0.8 scale and back without end.
    /// </summary>
    public void ShowTap()
    {
        gameObject.SetActive(true);
        // Kills earlier tweens first, so calling this again does not stack pulse loops on content;
        // the pulse starts again from full size.
        content.DOKill();
        content.localScale = Vector3.one;
        AudioManager.Instance.PlaySoundEffect("Sound/Training/hannah12");
        content.DOScale(Vector3.one * 0.8f, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// Hiding the object leaves the content tween running, because nothing kills it here.
    /// </summary>
    public void OnClick()
    {
        if (OnTagBegin != null)
        {
            OnTagBegin();
        }

        gameObject.SetActive(false);
    }
}
