/*
 * Awake overrides inspector values before the base Start reads them: the view rises from 9 units
 * above its current position in 0.8 s and never auto-shows. show fades an optional mask to half
 * opacity and eases in with overshoot. disAppear fades the mask, shrinks the view to zero, raises
 * disAppearEnd and destroys the object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ViewEffect : UIEffect
{
    public Image mask;

    private void Awake()
    {
        autoShow = false;
        disAppearAffterEffect = false;
        appearDirection = AppearDirection.Up;
        targetType = TargetType.CURRENT;
        appearOffset = 9f;
        tweenTime = 0.8f;
    }

    /// <summary>
    /// Starting the mask fully transparent makes the first show fade it from 0 to 0.5.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        if (mask != null)
        {
            Color color = mask.color;
            color.a = 0;
            mask.color = color;
        }
    }

    public override void show()
    {
        if (mask != null)
            mask.DOFade(0.5f, 0.25f);

        effectTarget.DOMove(targetPos, tweenTime).SetEase(Ease.OutBack).OnComplete(()=>{
            showEnd();
        });
    }

    public override void disAppear()
    {
        if (mask != null)
            mask.DOFade(0f, 0.25f);

        effectTarget.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(()=>
        {
            disAppearEnd();
            Destroy(gameObject);
        });
    }
}
