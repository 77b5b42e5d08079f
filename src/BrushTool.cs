/*
 * Drives a makeup brush on the paint canvas: hovering tags the makeup UI with this brush's paint
 * type, and each coverage check moves the progress slider. Past a per-type threshold, a check
 * completes the stroke and opens that type's second panel. Finish returns the brush and clears its
 * indicators, while CheckFinish later disables the tool and hides the slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class BrushTool : PainterTool 
{
	public PaintType paintType;
	// play sound use
	private bool firstPlay = false;

	protected override void Start()
	{
		base.Start();
		// Armed here so the first qualifying hover plays its voice line; the Eye and Mouth
		// branches clear it, so at most one line plays per brush.
		firstPlay = true;
	}

	public override void OnBeginDrag (PointerEventData eventData)
	{
		base.OnBeginDrag(eventData);
		// Hides the slider while painting; CheckSuccess shows it again with the new rate.
		MakeUpUI._instance.slider.gameObject.SetActive (false);
	}

	protected override void OnToolHover(Collider2D[] hoverObjs)
	{


		base.OnToolHover (hoverObjs);
		MakeUpUI._instance.type = paintType;

		if (paintType == PaintType.Eye && firstPlay ) {
			AudioManager.Instance.PlaySoundEffect ("Sound/Lv3/2 - You know what I want");
			firstPlay = false;
		}

		if (paintType == PaintType.Mouth && firstPlay) {
			AudioManager.Instance.PlaySoundEffect ("Sound/Lv3/1- Oh, you're so sexy");
			firstPlay = false;
		}

	}

	protected override void CheckSuccess()
	{
		// Coverage as a percent: 47 of 50 covered gives 94, which passes the Mouth bar of 93, and
		// the slider gets it back on a 0 to 1 scale.
		float successRate = m_coverCount * 100f / m_totalCount;
		MakeUpUI._instance.slider.gameObject.SetActive (true);
		MakeUpUI._instance.slider.value = successRate / 100;
		Debug.Log ("Cover Count " + m_coverCount + "Total Cover " + m_totalCount + " Rate " + successRate);
		if (paintType == PaintType.Eye && successRate > 50 ) {
			paintCanva.ShowScribbleComplete ();
			Finish ();
			MakeUpUI._instance.ShowSecondPanel("EyeShadow");
		}else if( paintType == PaintType.Mouth && successRate > 93)
		{
			paintCanva.ShowScribbleComplete ();
			Finish ();
			MakeUpUI._instance.ShowSecondPanel("LipStick");
		}else if( paintType == PaintType.Eyeline && successRate > 75)
		{
			paintCanva.ShowScribbleComplete ();
			Finish ();
			MakeUpUI._instance.ShowSecondPanel("EyeLine");
		}else if( paintType == PaintType.Eyelash && successRate > 80)
		{
			paintCanva.ShowScribbleComplete ();
			Finish ();
			MakeUpUI._instance.ShowSecondPanel("Mascara");
		}else if( paintType == PaintType.Blusher && successRate > 85)
		{
			paintCanva.ShowScribbleComplete ();
			Finish ();
			MakeUpUI._instance.ShowSecondPanel("Blusher");
		}
	}


	public void Finish()
	{
		MakeUpUI._instance.slider.value = 1;
		m_drag.BackPosition ();
		removeIndicators ();

	}

	public void CheckFinish()
	{
		StartCoroutine (FinishTool());

	}

	IEnumerator FinishTool()
	{
		yield return new WaitForSeconds (0.5f);
		finishTool ();
		MakeUpUI._instance.slider.gameObject.SetActive (false);
	}
	public override void finishTool()
	{	
		base.finishTool();
		SetDragEnable(false);
		SetTouchEnable(false);
		m_drag.enabled = false;
	}


}
