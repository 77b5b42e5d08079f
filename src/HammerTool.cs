/*
 * Hammer tool that flattens depressions. Each hover disables the first collider that is still
 * enabled, swings the hammer with a hit sound and makes that collider's Depression disappear.
 * CheckFinish counts its calls from outside through the static _instance. On the fourth call it
 * returns the tool, reports tool2, shows particles and, 1.5 seconds later, finishes and locks the
 * tool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine.UI;
public class HammerTool : CollisionTriggerTool {
    public Image tool;
    int count;
    bool playSound;
    public static HammerTool _instance;
    public Transform effect;

    protected override void Start()
    {
        base.Start();
        _instance=this;
        count=0;
        playSound=true;
        // Rotation is reset whenever the drag's return tween ends, so a swing cut short by release
        // does not leave the hammer tilted.
        m_drag.OnTweenOverAction+=ResetTool;
    }
    public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        // The warning line plays on the first drag only.
        if(playSound)
        {
            AudioManager.Instance.PlaySoundEffect("Sound/Lv5/1- watch out the hammer",1,0);
            playSound=false;
        }
        WeddingRingUI._instance.ShowBoxAndHideDesk();
    }
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach(Collider2D item in hoverObjs)
        {
            if(item.enabled)
            {
                item.enabled=false;
                DisAppearDepression(item);
                // The break limits each hover to one depression.
                break;
            }
        }
    }
    private void DisAppearDepression(Collider2D col)
    {
        tool_default_Image.gameObject.transform.localRotation=Quaternion.identity;
        AudioManager.Instance.PlayMusic("Sound/Lv5/hit",1,true,false);
        // Four loops of a 0.5 second rotation to 30 degrees give two seconds of swinging, and the
        // hit loop stops when they end.
        tool_default_Image.gameObject.transform.DOLocalRotate(new Vector3(0,0,30),0.5f).SetLoops(4).OnComplete(()=>{
            AudioManager.Instance.StopMusicByPath("Sound/Lv5/hit");
        });
        Depression depression=col.transform.GetComponent<Depression>();
        // A collider without a Depression still gets the swing but nothing is removed.
        if(depression==null)
        {
            return;
        }
        depression.disAppear();
        removeIndicator(col.gameObject.name);
    }
    public void CheckFinish()
    {
        count++;
        if(count>=4)
        {
            m_drag.BackPosition ();
            StartCoroutine(Finish());
            WeddingRingUI._instance.CheckFinish("tool2");
            showToolParticles(effect.position);
        }
    }
    private IEnumerator Finish()
    {
        yield return new WaitForSeconds(1.5f);
        finishTool();
    }
    public override void finishTool()
    {
        base.finishTool();
        SetDragEnable(false);
        SetTouchEnable(false);
        m_drag.enabled=false;
    }
    private void ResetTool(UGUIDrag drag)
    {
        tool_default_Image.gameObject.transform.localRotation=Quaternion.identity;
    }
}
