/*
 * Pops pustules by hovering the needle over them. Only Normal pustules respond, and each one
 * popped is broken, counted and loses its indicator. When the count reaches the number of
 * colliders, input locks and finishTool runs half a second later, reporting to SpaUI.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening; 

public class NeedleTool : CollisionTriggerTool 
{
    private int m_pustuleCount;
    private int m_totalCount;
        
    protected override void Start()
    {
        base.Start();
        // The total is every collider, so finishing needs a Normal Pustule popped for each
        // collider.
        m_totalCount = colliders.Length;
    }

	protected override void OnToolHover(Collider2D[] hoverObjs)
	{
        foreach (Collider2D col in hoverObjs)
        {
            if (col.enabled)
            {
                brokenPustule(col);
                break;
            }
        }
    }
    
    public override void showIndicators()
    {
		foreach (Collider2D col in colliders)
		{
			// Indicators go only on pustules that are still Normal, i.e. still poppable.
			Pustule pus = col.transform.GetComponent<Pustule>();
			if (pus != null && pus.pustuleType == Pustule.PustuleType.Normal)
			{
				showIndicator(col);
			}
		}
    }

	private void brokenPustule(Collider2D col)
	{
		Pustule pus = col.transform.GetComponent<Pustule>();
		if (pus == null || pus.pustuleType != Pustule.PustuleType.Normal)
		{
			return;
		}

		AudioManager.Instance.PlaySoundEffect("Sound/Lv2/squeeze");
        pus.broken();
        SpaUI._instance.RoleSad();
		removeIndicator(col.gameObject.name);
		m_pustuleCount++;
        // Ouch plays on the first and third pops.
        if(m_pustuleCount == 1 || m_pustuleCount == 3)
        {
            AudioManager.Instance.PlaySoundEffect("Sound/Common/Ouch");
        }
		if (m_pustuleCount >= m_totalCount)
		{
            SetDragEnable(false);
            SetTouchEnable(false);
            m_drag.BackPosition();
            StartCoroutine(Finish());
        }
	}

    private IEnumerator Finish()
    {
        yield return new WaitForSeconds(0.5f);
        finishTool();
    }

    public override void finishTool()
    {
        base.finishTool();

        SpaUI._instance.CheckFinish(gameObject.name);
        SetDragEnable(false);
        SetTouchEnable(false);
        m_drag.enabled = false;
    }

    public override void ResetStatus()
    {
        base.ResetStatus();
        // The pop count and every pustule are reset so the round can be played again.
        m_pustuleCount = 0;
        foreach (Collider2D col in colliders)
        {
            Pustule pus = col.transform.GetComponent<Pustule>();
            if (pus != null)
            {
                pus.reset();
            }
        }
    }
}
