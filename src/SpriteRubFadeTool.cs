/*
 * Rub tool that fades each rubbed sprite and counts fully rubbed colliders. When the count reaches
 * spriteCount, it reports to the level UI chosen by rubType (spa, exercise or wedding ring) and
 * disables itself half a second later. ResetStatus restores colliders and full opacity for another
 * round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SpriteRubFadeTool : RubTool {

    public enum RubType {
        Tower,
        Scrub,
        Cream	
    }
	public RubType rubType;

	int m_spriteCleanedCount  = 0;
	public int spriteCount = 2;
	bool isPlaySound = false;


	protected override void Start()
	{
		base.Start();
		isPlaySound = true;
	}

	public override void OnBeginDrag(PointerEventData eventData)
	{
		base.OnBeginDrag (eventData);
		// Scrub belongs to the wedding ring level and Cream to the spa, so each touches only its
		// own UI singleton.
		if (rubType == RubType.Scrub) {
			WeddingRingUI._instance.ShowBoxAndHideDesk ();
		}
        if (rubType == RubType.Cream) {
            SpaUI._instance.slider.gameObject.SetActive(false);
        }
	}

	protected override void OnRub(Collider2D col)
	{
		base.OnRub (col);
		SpriteRenderer spriteRenderer = col.transform.GetComponent<SpriteRenderer> ();
		if (spriteRenderer != null) {
			// Alpha falls linearly: with rubCount 5 and getCount 2 it is 0.6, and it reaches 0
			// when getCount equals rubCount.
			float alpha = (float)(rubCount - getCount(col.name)) / rubCount;
			spriteRenderer.color = new Color (spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alpha);
		}

	}

    public override void showIndicators()
    {
		// Tower rubbing shows no indicators.
		if (rubType != RubType.Tower) {
			base.showIndicators ();
		}
    }

    protected override void OnRubEnd(Collider2D col)
	{
		base.OnRubEnd (col);
		// A finished collider stops triggering, so it adds to the count once.
		col.enabled = false;
		m_spriteCleanedCount++;
		// This is an equality test, so only the spriteCount-th cleanup reports; with the default
		// of 2, that happens after two sprites.
		if (m_spriteCleanedCount == spriteCount) {
		
			SetDragEnable (false);
			m_drag.BackPosition ();
            if (rubType == RubType.Cream) {
                AudioManager.Instance.PlaySoundEffect ("Sound/Common/It's amazing!");
                SpaUI._instance.RoleHappy ();
				SpaUI._instance.CheckFinish (gameObject.name);

			} else if (rubType == RubType.Tower) {
				ExerciseUI.FinishSweat ();
                AudioManager.Instance.PlaySoundEffect ("Sound/Lv1/7 - Oh, fresh!");
				ExerciseUI._instance.CheckFinish ("towel");

			} else {
				AudioManager.Instance.PlaySoundEffect ("Sound/Lv2/1 - Oh, much better~");
				WeddingRingUI._instance.CheckFinish ("tool3");
			}
			StartCoroutine (Finish ());
		}
	}

	IEnumerator Finish()
	{
		yield return new WaitForSeconds (0.5f);
		finishTool ();
	}

	public override void finishTool()
	{	
		base.finishTool();
		SetDragEnable(false);
		SetTouchEnable(false);
		m_drag.enabled = false;
	}

	public override void ResetStatus()
	{
		base.ResetStatus ();
		// Clearing the count lets the tool finish again after a reset.
		m_spriteCleanedCount = 0;
		foreach (Collider2D collider in colliders) {
			collider.enabled = true;
			SpriteRenderer renderer = collider.transform.GetComponent<SpriteRenderer> ();
			if (renderer != null) {
				renderer.color = new Color (renderer.color.r, renderer.color.g, renderer.color.b, 1);
			}
		}
	}
}
