/*
 * Makes a star pop in from zero scale, then pulse forever after a 0.4 s delay.
 */
using UnityEngine;
using DG.Tweening;

public class ClothStar : MonoBehaviour
{

    float delay = 0.4f;

    void Start()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.5f).SetLoops(-1, LoopType.Yoyo).SetDelay(delay);
    }

}
