/*
 * Toggle listener: any change grows the Ok object to full scale over one second, and turning on
 * applies makeup option index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ClickManager : MonoBehaviour {

	Toggle toggle;

	public int index;
	public GameObject Ok;
	// Use this for initialization
	void Start () {
		toggle = GetComponent<Toggle>();
		toggle.onValueChanged.AddListener(delegate(bool isOn) {
			Ok.transform.DOScale(1,1);
			if(isOn)
				MakeUpUI._instance.MakeUp(index);
		});
	}
	

}
