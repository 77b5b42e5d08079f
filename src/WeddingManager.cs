/*
 * Clicking the button on this object hides WeddingUI's second panel, reports the tool as done by
 * its object name, then finishes and disables the tool.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Ok button
/// </summary>
public class WeddingManager : MonoBehaviour {

	private Button OK;

	public WeddingTool tool;
	// Use this for initialization
	void Start () {

		OK = GetComponent<Button> ();

		OK.onClick.AddListener (delegate()
		{

			WeddingUI._instance.HideSecondPanel();

			WeddingUI._instance.CheckFinish(this.tool.gameObject.name);
			// The handler is added before finishTool runs, and it shows particles when the tool
			// raises OnFinished.
			this.tool.OnFinished += delegate(BaseTool tool) {

				WeddingUI._instance.ShowParticle();
			};
			this.tool.finishTool();
			this.tool.enabled = false;

		});


	}
	
	
}
