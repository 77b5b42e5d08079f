/*
 * Turns a toggle into a mask choice. Switching it on plays a click sound, loads the texture at url
 * from streaming assets, and passes it to SpaUI.ShowFacePaint. The Ok transform scales to full
 * size on every change, on or off.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FacialMask : MonoBehaviour
{
    private Toggle toggle;
    public string url;

    public Transform Ok;

    void Start()
    {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(delegate (bool isOn)
        {
            Ok.DOScale(1, 1);
            if (isOn)
            {
                AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
                ResManager.Instance.LoadTexture2DFromStreamingAsset(url, (tex) =>
                {
                    SpaUI._instance.ShowFacePaint(tex);
                }, false, true);
            }
        }
        );
    }
}
