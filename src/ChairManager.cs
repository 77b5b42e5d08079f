/*
 * Records the distinct chair names reported by ChairTool hovers. Once four different names are
 * stored, it finishes the tool, shows the wedding particle and slides gameUI back to x 0.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ChairManager : MonoBehaviour {
	public Transform gameUI;
	List<string> chairNames=new List<string>();
	public WeddingTool tool;
	public static ChairManager _instance;
	
	void Start () {
		_instance=this;
	}
	public void CheckFininsh(string chairName)
	{
		if(!chairNames.Contains(chairName))
		{
			chairNames.Add(chairName);
		}
		if(chairNames.Count>=4)
		{
			tool.finishTool ();
			WeddingUI._instance.ShowParticle();
			gameUI.DOLocalMoveX(0f,1f);
		}
	}
	public List<Sprite> chairSprite;
	public void SetChairImage() {
		
	}
}
