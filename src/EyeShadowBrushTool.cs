/*
 * Eye shadow choice toggle. Any change grows Ok to full scale. Switching on stores id as
 * GameManager's eyeShadowIndex, plays a click sound and, once the texture at url arrives, loads it
 * into MakeUpUI's eyeShadow brush.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EyeShadowBrushTool : MonoBehaviour {
    public string url;
    public int id;
    private Toggle toggle;
    public Transform Ok;
    void Start() {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener((isOn) => {
            Ok.DOScale(1, 1f);
            if (isOn) {
                Singleton<GameManager>.Instance.eyeShadowIndex = id;
                AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
                ResManager.Instance.LoadTexture2DFromStreamingAsset(url, (tex) => {
                    MakeUpUI._instance.eyeShadow.SetPaintTexture(tex);
                });
            }
        });
    }
}
