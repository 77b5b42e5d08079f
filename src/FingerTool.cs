/*
 * Spawns a hint graphic from a prefab under the root canvas. It then either slides the graphic
 * from one point to another or pulses its scale in place, and hides it when the tween finishes.
 * Callers use Create once, then call ShowTips or ShowScale on the returned component.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FingerTool : MonoBehaviour
{
    public static FingerTool Create()
    {
        var gfinger = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/FingerTips"));
        gfinger.transform.SetParent(GameObject.Find("/Canvas").transform, false);

        return gfinger.GetComponent<FingerTool>();
    }

    public void ShowTips(Vector3 startPos, Vector3 endPos, float tweenTime, int loopCount)
    {
        transform.position = startPos;
        // OnComplete fires only after every loop has run, and each loop restarts from startPos. A
        // loopCount of -1 loops without end, so the object is never hidden.
        transform.DOMove(endPos, tweenTime).SetEase(Ease.OutCubic).SetLoops(loopCount).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    public void ShowScale(Vector3 pos, Vector3 startScale, Vector3 endScale, float duration, int loopCount)
    {
        // Kills any running tween first, so a new pulse replaces the old one instead of fighting
        // it.
        transform.DOKill();
        transform.position = pos;
        transform.localScale = startScale;
        transform.DOScale(endScale, duration).SetLoops(loopCount, LoopType.Yoyo).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
