/*
 * OK button of a dress-up second panel. It closes the panel, finishes tool and reports the tool's
 * object name to DressUpUI, while tool's OnFinished plays a sparkle sound and particle at
 * UIEffect.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FinishManager : MonoBehaviour {
    Button OK;
    public BaseTool tool;
    public Transform UIEffect;
    private void Start() {
        OK = GetComponent<Button>();
        // Added once, so each click's finishTool plays one sparkle.
        tool.OnFinished += (BaseTool tool) => {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/shiny", 1, 0);
            GameObject effect = Instantiate(Resources.Load<GameObject>("Particle/1toolstar"));
            // Parented to the root Canvas without keeping its world position, then moved onto
            // UIEffect.
            effect.transform.SetParent(GameObject.Find("/Canvas").transform, false);
            effect.transform.position = UIEffect.position;
        };
        OK.onClick.AddListener(() => {
            DressUpUI._instance.HideSecondPanel();
            tool.finishTool();
            DressUpUI._instance.CheckFinish(tool.gameObject.name);
        });
    }
}
