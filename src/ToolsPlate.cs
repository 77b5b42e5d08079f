/*
 * Slides the tool panel in to anchored x posx, or out to anchored x -200, each with a rope sound.
 * touchBlockLayer stays shown for the whole move, so input is blocked until the panel lands and
 * the matching event fires.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ToolsPlate : MonoBehaviour
{

    public Transform touchBlockLayer;

    private RectTransform rectransform;

    public float posx = 363f;

    public event System.Action OnPopTools;
    public event System.Action OnHideTools;


    void Start()
    {
        rectransform = GetComponent<RectTransform>();
    }

    public void popTools()
    {
        touchBlockLayer.gameObject.SetActive(true);
        rectransform.DOAnchorPosX(posx, 1f).SetEase(Ease.OutBack)
            .SetDelay(0.5f).OnComplete(()=>{
                touchBlockLayer.gameObject.SetActive(false);
                OnPopTools?.Invoke();
            });

        AudioManager.Instance.PlaySoundEffect("Sound/Common/RopeSwing", 1.5f, 0.5f);
    }

    public void hideTools(float delay = 0)
    {
        touchBlockLayer.gameObject.SetActive(true);
        rectransform.DOAnchorPosX(-200f, 1f).SetDelay(delay).OnComplete(()=>{
            touchBlockLayer.gameObject.SetActive(false);
            OnHideTools?.Invoke();
        });

        AudioManager.Instance.PlaySoundEffect("Sound/Common/RopeSwing", 1.5f, delay);
    }

    public void hideImediately()
    {
        // Moves the panel through localPosition instead of the anchored position the tweens use,
        // and raises no event.
        transform.localPosition = new Vector3(-200, transform.localPosition.y, transform.localPosition.z);
    }

}
