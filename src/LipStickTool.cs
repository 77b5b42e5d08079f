/*
 * Lipstick choice toggle. Any change grows Ok to full scale. Switching on stores id as
 * GameManager's lipStickIndex, plays a click sound and, once the texture at url arrives, loads it
 * into MakeUpUI's lipStick brush.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LipStickTool : MonoBehaviour {
    public string url;
    public int id;
    private Toggle toggle;
    public Transform Ok;
    void Start() {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener((isOn) => {
            Ok.DOScale(1, 1f);
            if (isOn) {
                Singleton<GameManager>.Instance.lipStickIndex = id;
                AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
                ResManager.Instance.LoadTexture2DFromStreamingAsset(url, (tex) => {
                    MakeUpUI._instance.lipStick.SetPaintTexture(tex);
                });
            }
        });
    }
}
