/*
 * Shrinks this object uniformly when the screen is narrower for its height than the canvas
 * reference resolution, and never enlarges it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUIManager : MonoBehaviour {
	public CanvasScaler canvas;
	// Use this for initialization
	void Start () {

		// For a 1024x768 screen and a 1920x1080 reference: (1024*1080)/(1920*768) = 0.75.
		float  scale = (Screen.width * canvas.referenceResolution.y) / (canvas.referenceResolution.x * Screen.height);

		Debug.Log("Scree: " + Screen.width + " Canvas :" + canvas.referenceResolution.x);
		if (scale > 1) {
			scale = 1;
		} 
		transform.localScale = new Vector3(scale,scale,1f);

	}
}
