/*
 * Shower head that clears foam under its trigger point while dragged, showing progress on the spa
 * slider and finishing when every foam tool reports cleared. Finish returns the tool and reports
 * to SpaUI. Half a second later it disables drag, touch and the drag component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ShowerTool : FoamCleanToolNoHand 
{
	int totalCount = 0;
	protected override void Start()
	{
		base.Start();
		// The total comes from the first foam tool only, as does the slider progress.
		totalCount = foamTools [0].foamsDictionary.Count;
	}
	protected override void OnDragTool(UGUIDrag drag, PointerEventData eventData)
	{
		SpaUI._instance.slider.value = 0;
		SpaUI._instance.slider.gameObject.SetActive (true);
		if (RemoveFoams ()) {
			Finish ();
		}
	}

	// 清除泡沫，泡沫全部清除时返回true
	protected bool RemoveFoams()
	{
		bool allCleared = true;
		for (int i = 0; i < foamTools.Length; i++) {
			foamTools [i].RemoveFoam (m_drag.triggerPos.position, clearRadius);
			// With 40 foams at start and 10 left, the slider reads 1 - 10/40 = 0.75.
			SpaUI._instance.slider.value = 1 - (float)foamTools [0].foamsDictionary.Count/totalCount;

			Debug.Log ("SliderValue" + SpaUI._instance.slider.value);
			if (!foamTools [i].isCleared ())
				allCleared = false;
		}
		return allCleared;
	}

	void Finish()
	{
		AudioManager.Instance.StopMusicByPath ("Sound/Lv2/showerhead_use");
		// Attaches the particle handler before the delayed finishTool runs.
		SpaUI._instance.SetTool1Finish ();
		m_drag.BackPosition();
		// The finished tool stops taking the drag at once, so it finishes once.
		m_drag.enabled = false;
		// CheckFinish runs here and again in finishTool; onToolDone counts the name once.
		SpaUI._instance.CheckFinish (gameObject.name);
		SpaUI._instance.RoleHappy ();
		SpaUI._instance.slider.gameObject.SetActive (false);
		StartCoroutine (FinishTool());
	}
	IEnumerator FinishTool()
	{
		yield return new WaitForSeconds (0.5f);
		finishTool ();
	}

	public override void finishTool()
	{	
		base.finishTool();
		SpaUI._instance.CheckFinish (gameObject.name);
		SetDragEnable(false);
		SetTouchEnable(false);
		m_drag.enabled = false;
	}
}
