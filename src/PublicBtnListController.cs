/*
 * Wires the shared shop, home and sound buttons, each reacting on pointer down. Shop opens the
 * store popup, home raises OnQuit while clicks are enabled, and sound passes a new audio state to
 * AudioManager. The sound toggle's isOn means audio is off, so at Start it is set to the inverse
 * of the saved audio flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PublicBtnListController : MonoBehaviour
{
    public event System.Action OnQuit;

    private Transform m_soundBtn;
    private Coroutine m_soundCoroutine;

    private bool m_clickEnable = true;

    void Start()
    {
        m_soundBtn = transform.Find("btn_sound");
        m_soundBtn.GetComponent<Toggle>().isOn = GameData.Instance.AudioOn ? false : true;

        EventTriggerListener.Get(transform.Find("btn_shop").gameObject).OnDown += (go, eventData) =>
        {
            clickShop();
        };
        EventTriggerListener.Get(transform.Find("btn_home").gameObject).OnDown += (go, eventData) =>
        {
            clickHome();
        };
        EventTriggerListener.Get(m_soundBtn.gameObject).OnDown += (go, eventData) =>
        {
            clickSound();
        };
    }

    private void clickShop()
    {
        Singleton<PopWindowMgr>.Instance.Open<StoreManager>("Store", WindowAnimationType.ScaleFromCenter);
    }

    private void clickHome()
    {
        if (m_clickEnable)
        {
            OnQuit?.Invoke();
        }

    }

    private void clickSound()
    {
        // Read on pointer down, before the toggle has flipped, so isOn (audio off) is the state
        // the press asks for.
        var isAudioOn = m_soundBtn.GetComponent<Toggle>().isOn;
        // Cancels a delayed change still pending from an earlier press, so rapid presses never
        // apply an outdated value half a second later.
        if (m_soundCoroutine != null)
        {
            StopCoroutine(m_soundCoroutine);
            m_soundCoroutine = null;
        }

        // A true value is applied at once and followed by the button sound. A false value is
        // applied only after delayChangeSound waits 0.5 s.
        if (isAudioOn)
        {
            AudioManager.Instance.OnAudioChange(isAudioOn);
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
        }
        else
        {
            m_soundCoroutine = StartCoroutine(delayChangeSound(isAudioOn));
        }

    }

    /// <summary>
    /// If this coroutine is stopped by a later press, the value it carries is dropped and never
    /// applied.
    /// </summary>
    private IEnumerator delayChangeSound(bool isOn)
    {
        yield return new WaitForSeconds(0.5f);
        AudioManager.Instance.OnAudioChange(isOn);
    }

    private void clickPhoto()
    {
        RectTransform prefab = Resources.Load<RectTransform>("ScreenShotPopUp");
        if (prefab)
        {
            var canvas = GameObject.Find("/Canvas");

            RectTransform screenshotCanvas = Instantiate(prefab);
            screenshotCanvas.SetParent(canvas.transform, false);
        }
    }
}
