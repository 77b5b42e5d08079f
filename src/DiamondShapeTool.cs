/*
 * Rub tool that polishes the desk stone. On start a finger hint runs from just below and to the
 * right of the tool to the end marker, and the first drag hides it. Each rub advances a count kept
 * per collider name. That count moves WeddingRingUI through its polish stages at 40, 80 and 120.
 * The last stage returns the tool and, one second later, finishes it, locks tool6 and reports
 * tool6 as done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class DiamondShapeTool : RubTool {
    public WeddingRingTool tool6;
    private FingerTool finger;
    public Transform end;
    protected override void Start () {
        base.Start();
        if(finger==null)
        {
            finger=FingerTool.Create();
        }
        Vector3 start=new Vector3(0.5f,-1f,0)+transform.position;
        finger.ShowTips(start,end.position,2,100);
    }
    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        // The tool shows at normal size while dragged and is enlarged to 1.5 while it rests.
        tool_default_Image.gameObject.transform.localScale=new Vector3(1f,1f,1f);
        finger.gameObject.SetActive(false);
    }
    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        tool_default_Image.gameObject.transform.localScale=new Vector3(1.5f,1.5f,1f);
    }
    protected override void OnRub (Collider2D col)
    {
        base.OnRub (col);
        Debug.Log("RubCount"+getCount(col.name));
        // Each check uses equality, so a stage fires only when the count equals exactly that
        // value.
        if(getCount(col.name)==40)
        {
            WeddingRingUI._instance.PolishAnimation();
        }
        if(getCount(col.name)==80)
        {
            WeddingRingUI._instance.Polish1();
        }
        if(getCount(col.name)==120)
        {
            m_drag.BackPosition ();
            StartCoroutine(finish(col.gameObject.transform.position));
        }
    }
    IEnumerator finish(Vector3 pos)
    {
        yield return new WaitForSeconds(1f);
        WeddingRingUI._instance.Polish2();
        tool6.SetDragEnable(false);
        tool6.SetTouchEnable(false);
        finishTool ();
        AudioManager.Instance.StopMusicByPath("Sound/UI/Drill_01");
        ShowParticle(pos);
        WeddingRingUI._instance.HideSecondPanel();
        WeddingRingUI._instance.CheckFinish("tool6");
        removeIndicators();
    }
    private void ShowParticle(Vector3 pos)
    {
        AudioManager.Instance.PlaySoundEffect("Sound/UI/shiny",1f,0);
        GameObject particle=GameObject.Instantiate(
            Resources.Load<GameObject>("Particle/1toolstar"));
        // The particle is parented with worldPositionStays false and then placed at the rubbed
        // collider's world position.
        particle.transform.SetParent(GameObject.Find("/Canvas").transform,false);
        particle.transform.position=pos;
    }
}
