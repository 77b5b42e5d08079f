/*
 * Plays a countdown. Each sprite is shown in turn and pops to 1.4 scale and back over 0.6 s, one
 * every 0.7 s; with three sprites that takes 2.1 s. Afterwards the mask and image are hidden and
 * AnimationEnd is raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GoStart : MonoBehaviour
{
    public event System.Action AnimationEnd;

    public Sprite[] sprites;
    public Image image;
    public GameObject mask;

    public void ShowGo()
    {
        StartCoroutine(ChangeSprite());
    }

    IEnumerator ChangeSprite()
    {
        mask.SetActive(true);
        image.color = new Color(1, 1, 1, 1);
        AudioManager.Instance.PlaySoundEffect("Sound/Training/ShortCountdown",1,0);
        for (int i = 0; i < sprites.Length; i++)
        {
            image.sprite = sprites[i];
            image.SetNativeSize();
            // Resets the root scale on each step; the pop tween scales only the image.
            transform.localScale = Vector3.one;
            Sequence seq = DOTween.Sequence();
            seq.Append(image.transform.DOScale(1.4f, 0.3f));
            seq.Append(image.transform.DOScale(1f, 0.3f));
            seq.Play();
            yield return new WaitForSeconds(0.7f);
        }
        mask.SetActive(false);
        // Alpha 0 and a null sprite leave nothing visible between countdowns.
        image.color = new Color(1, 1, 1, 0);
        image.sprite = null;

        if (AnimationEnd!=null)
        {
            AnimationEnd();
        }
    }
}
