/*
 * Shrinks this object to zero over three seconds, then asks HammerTool to check completion.
 */
using UnityEngine;
using DG.Tweening;

public class Depression : MonoBehaviour {

    public void disAppear() {
        transform.DOScale(Vector3.zero, 3).OnComplete(() => {
            HammerTool._instance.CheckFinish();
        });
    }
}
