/*
 * On a hover it uses the first hovered collider. It slides the shared gameUI to -0.75 for chairR_1
 * or chairR_2 and to 0.6 for any other name, then reports that name to ChairManager.
 */
using UnityEngine;
using DG.Tweening;

public class ChairTool : CollisionTriggerTool {
	public int index;
	protected override void OnToolHover(Collider2D[] hoverObjs)
	{
		if(hoverObjs.Length>0)
		{
			if(hoverObjs[0].name=="chairR_1" || hoverObjs[0].name=="chairR_2")
			{
				ChairManager._instance.gameUI.DOLocalMoveX(-0.75f,1f);
			}
			else
			{
				ChairManager._instance.gameUI.DOLocalMoveX(0.6f,1f);
			}
			ChairManager._instance.CheckFininsh(hoverObjs[0].name);
		}
	}

	void ShowChair() {
		
	}
}
