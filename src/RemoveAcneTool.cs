/*
 * Acne removal tool: hovering an inflamed pustule makes the role sad, shrinks the pustule and
 * drops its indicator. Once the removed count reaches the number of colliders, the tool returns
 * and its image stops catching raycasts. A second later it disables itself and reports to SpaUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RemoveAcneTool : CollisionTriggerTool
{

	int m_totalCount = 0;
	int m_pustuleCount = 0;
	public Image image;
	protected override void Start()
	{
		base.Start();
		m_totalCount = colliders.Length;
	}

    public override void showIndicators()
    {
		foreach(Collider2D col in colliders)
		{
			Pustule pustule = col.transform.GetComponent<Pustule>();
			if(pustule!= null && pustule.pustuleType == Pustule.PustuleType.Inflamed)
			{
				showIndicator(col);
			}
		}
    }
    protected override void OnToolHover(Collider2D[] hoverObjs)
	{
		foreach(Collider2D col in hoverObjs)
		{
            if (col.enabled) {
                DisAppearPustule (col);
                // Only the first enabled collider is handled per hover, even when it is not
                // inflamed.
                break;
			}
		}
	}

	void DisAppearPustule(Collider2D col)
	{
		Pustule pustule = col.transform.GetComponent<Pustule>();
		// A removed pustule reads Disappear, so it is never counted twice.
		if(pustule == null || pustule.pustuleType != Pustule.PustuleType.Inflamed)
			return;

		SpaUI._instance.RoleSad ();
        pustule.disAppear();
		removeIndicator (col.gameObject.name);
        m_pustuleCount++;
		if (m_pustuleCount == 1 || m_pustuleCount == 3) {
			AudioManager.Instance.PlaySoundEffect ("Sound/Lv2/1 - Oh, much better~");

		}
		// Every collider must end with a removed pustule for the tool to finish.
		if (m_pustuleCount >= m_totalCount) {
			m_drag.BackPosition ();
			image.raycastTarget = false;
			StartCoroutine (Finish());
		}

	}

	IEnumerator Finish()
	{
        yield return new WaitForSeconds(1f);
        finishTool();

        SetDragEnable(false);
        SetTouchEnable(false);
        m_drag.enabled = false;

		SpaUI._instance.CheckFinish (gameObject.name);


	}



}
