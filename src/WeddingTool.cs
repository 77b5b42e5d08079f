/*
 * When clicked, this tool removes its indicators, sets WeddingUI's current type to its own type
 * and opens the second panel named by toolName.
 */
using UnityEngine;

public class WeddingTool : CollisionTriggerTool {
	public string toolName;
	public WeddingType type;
	protected override void OnClickTool ()
	{
		base.OnClickTool ();

		removeIndicators ();

		// Set before the panel opens, because WeddingDecoration and WeddingUI's panel-sound
		// handler both branch on cur_type.
		WeddingUI._instance.cur_type = type;
		ShowSecondPanel ();
	}

	private void ShowSecondPanel()
	{
		WeddingUI._instance.ShowSecondPanel (toolName);
	}



}
