/*
 * The attached button closes the spa facial mask panel when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintMaskFinish : MonoBehaviour {

	Button ok;
	void Start () {
		ok = GetComponent<Button> ();
		ok.onClick.AddListener (() => {
			SpaUI._instance.HideFacialMaskPanel();
		});
	}
	

}
