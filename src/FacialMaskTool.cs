/*
 * Lets the mask be dragged onto the face. The first hover over any collider stops dragging and
 * sends the tool back. One second later, the facial mask panel opens and the face indicator is
 * removed.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening; 

public class FacialMaskTool : CollisionTriggerTool
{
	public Collider2D face;

	protected override void OnToolHover(Collider2D[] hoverObjs)
	{
		if (hoverObjs.Length >= 1)
		{
			m_drag.canDrag = false;
			m_drag.BackPosition();
			StartCoroutine(ShowSecondTool());
		}
	}

	private IEnumerator ShowSecondTool()
	{
		yield return new WaitForSeconds(1f);
		SpaUI._instance.ShowFacialMaskPanel();
		removeIndicator("face");
	}

	public override void showIndicators()
	{
		showIndicator(face);
	}
}
