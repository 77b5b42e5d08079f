/*
 * Spot that cycles through sprites: broken swaps in the broken look and grows it, and 1.5 s later
 * Inflam swaps to the inflamed look at half size. disAppear shrinks it to nothing, and reset
 * restores the normal sprite at full scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Pustule : MonoBehaviour {

	public Sprite brokenSprite ;

	public Sprite normalSprite;

	public Sprite inflamedSprite;
	public enum PustuleType
	{
		Normal,
		Broken,
		Inflamed,
		Disappear
	}

	PustuleType m_pustuleType;
	public PustuleType pustuleType
	{
		get{ return m_pustuleType;}
	}



	// Use this for initialization
	void Start () {
		// The renderer's starting sprite becomes the normal look, replacing any inspector value.
		normalSprite = GetComponent<SpriteRenderer> ().sprite;
	}
	
	public void reset()
	{
		// A pending Inflam would turn the reset spot inflamed.
		StopAllCoroutines ();
		transform.DOKill ();
		transform.localScale = Vector3.one;
		m_pustuleType = PustuleType.Normal;
		GetComponent<SpriteRenderer> ().sprite = normalSprite ;
	}

	public void broken()
	{
		GetComponent<SpriteRenderer> ().sprite = brokenSprite ;
		transform.localScale = Vector3.one * 0.2f;
		// Growth from 0.2 to full scale lasts as long as the wait in Inflam.
		transform.DOScale (Vector3.one, 1.5f);
		m_pustuleType = PustuleType.Broken;
		StartCoroutine (Inflam());
	}

	IEnumerator Inflam()
	{
		yield return new WaitForSeconds (1.5f);
		transform.DOKill ();
		GetComponent<SpriteRenderer> ().sprite = inflamedSprite ;
		transform.localScale = Vector3.one * 0.2f;
		transform.DOScale (Vector3.one * 0.5f, 1.5f);
		m_pustuleType = PustuleType.Inflamed;
	}

	public void disAppear()
	{
		m_pustuleType = PustuleType.Disappear;
		// Stops the inflamed growth first, so the spot stays gone.
		transform.DOKill ();
		transform.DOScale (Vector3.zero, 1f);
	}
}
