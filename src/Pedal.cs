/*
 * Handles a pedal button. Clicks are ignored until isCanClick is true. An accepted click plays a
 * sound and shrinks the pedal to 95% for 0.15 s. After another 0.15 s it raises ClickEvent.
 * OnClick lets code trigger the same press without the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Pedal : MonoBehaviour {
    private Vector3 originalScale;
    public bool isCanClick;
    public event System.Action ClickEvent;
    // Use this for initialization
    void Start () {
        isCanClick = false;
        // Scale taken at Start so each press returns to this size rather than compounding.
        originalScale = transform.localScale;
        GetComponent<Button>().onClick.AddListener(delegate {
            if (isCanClick)
            {
                StartCoroutine(Click());
            }
        });
	}

    public void OnClick()
    {
        if (isCanClick)
        {
            StartCoroutine(Click());
        }
    }

    IEnumerator Click()
    {
        AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
        transform.localScale = originalScale * 0.95f;
        yield return new WaitForSeconds(0.15f);
        transform.localScale = originalScale * 1f;
        yield return new WaitForSeconds(0.15f);
        if (ClickEvent!=null)
        {
            ClickEvent();
        }
    }
	
}
