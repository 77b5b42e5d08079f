/*
 * Each change of this object's Toggle scales the Ok object to full size over one second. When the
 * toggle turns on, it also plays a click sound and asks WeddingUI to apply decoration number
 * index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WeddingClcik : MonoBehaviour {

	private Toggle toggle;

	public int index;

	public GameObject Ok;

	// Use this for initialization
	void Start () {

		toggle = this.GetComponent<Toggle> ();

		toggle.onValueChanged.AddListener (delegate(bool isOn) {
			
			Ok.transform.DOScale(1, 1);
			if(isOn)
			{
				AudioManager.Instance.PlaySoundEffect("Sound/UI/button36",1.0f, 0);
				WeddingUI._instance.WeddingDecoration (index);



			}


		});
	}
	
	
}
