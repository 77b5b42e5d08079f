/*
 * Panel that starts 1000 units off the left side and slides tools in and out horizontally, raising
 * OnPopTools and OnHideTools when each slide ends. loadSecondTools fills it from a resource
 * prefab, and hideTools either destroys its first child or hides every child.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SecondTools : MonoBehaviour {

	private RectTransform rectransform;
	public bool isHorizontal = false;
	public CanvasScaler canvas;
	public float pos = 351f;

	public event System.Action OnPopTools;
	public event System.Action OnHideTools;


	void Start () {
		transform.localPosition = transform.localPosition + new Vector3(-1000, 0, 0);
		rectransform = GetComponent<RectTransform> ();

		if (isHorizontal) {
			// Ratio of screen aspect to reference aspect: a 4:3 screen against a 16:9 reference
			// gives 0.75, which is raised by 0.1 to 0.85.
			float scaleFactor = Screen.width * canvas.referenceResolution.y / (canvas.referenceResolution.x * Screen.height);
			Debug.Log ("Scree: " + Screen.width + " Canvas :" + canvas.referenceResolution.x);
			if (scaleFactor < 0.9f)
				scaleFactor += 0.1f;
			transform.localScale = new Vector3 (scaleFactor, scaleFactor, 1);
			rectransform.anchoredPosition = new Vector2(-1000f, GameManager.AdAreaHeight);


		}
	}

	public void popTools()
	{
		// Waits one second, then overshoots slightly on arrival.
		rectransform.DOAnchorPosX (pos, 1f).SetDelay(1f).SetEase(Ease.OutBack).OnComplete(()=>
			{
				if(OnPopTools != null)
					OnPopTools();
			});
		AudioManager.Instance.PlaySoundEffect("Sound/Common/RopeSwing", 1.5f, 0.5f);
	}

	public void hideTools(float delay , bool isDestory = true )
	{
		rectransform.DOAnchorPosX (-1000f, 1f).SetDelay(delay).OnComplete(()=>
			{
			// Destroying removes only the first child; any other children stay active.
			if (transform.childCount > 0 && isDestory) {
				DestroyImmediate(transform.GetChild(0).gameObject);
			} else {
				for (int i = 0; i < transform.childCount; i++) {
					transform.GetChild (i).gameObject.SetActive (false);
				}
			}

			if (OnHideTools != null)
				OnHideTools ();

		});
		AudioManager.Instance.PlaySoundEffect("Sound/Common/RopeSwing", 1.5f, delay);
	}

	public Transform loadSecondTools (string url)
	{
		Transform secondToolPrefab = Resources.Load<Transform> (url);
		Transform secondTool = Instantiate (secondToolPrefab);
		// Passing false keeps the prefab's local layout instead of its world position.
		secondTool.SetParent (transform,false);
		return secondTool;
	}

	public void ShowSecondTool(string name)
	{
		for(int i =0 ;  i<transform.childCount; i++)
		{
			// Every child with this name is shown.
			if(transform.GetChild (i).name == name)
			{	
				transform.GetChild (i).gameObject.SetActive (true);
			}
		}
	}
}
