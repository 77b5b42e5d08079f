/*
 * Whenever secondTools raises OnPopTools, slides the content's anchored x position to 0 over two
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScrollViewAniamtion : MonoBehaviour {

	public RectTransform content;

	private Vector2 startValue;

	public SecondTools secondTools;


	// Use this for initialization
	void Start () {

		secondTools.OnPopTools += Anim;

	}

	private void Anim()
	{
		content.DOAnchorPosX (0,2);
	}

	
}
