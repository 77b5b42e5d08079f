using UnityEngine;
using DG.Tweening;

public class ToolScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Two pulses up to 1.2x, then a quick snap back to normal size.
        transform.DOScale(new Vector3(1.2f,1.2f,1f),1f).SetLoops(2).OnComplete(()=>{
            transform.DOScale(new Vector3(1f,1f,1f),0.1f);
        });
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
