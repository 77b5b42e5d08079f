using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Ok button in the dressing panel: closes the panel, finishes the tool with a sparkle, and reports
/// it by its GameObject name.
/// </summary>
public class FinishManager : MonoBehaviour {
    Button OK;
    public BaseTool tool;
    public Transform UIEffect;
    private void Start() {
        OK = GetComponent<Button>();
        OK.onClick.AddListener(() => {
            DressUpUI._instance.HideSecondPanel();
            // The handler is added before finishTool so it catches that call's OnFinished; each
            // click adds another handler.
            tool.OnFinished += (BaseTool tool) => {
                AudioManager.Instance.PlaySoundEffect("Sound/UI/shiny", 1, 0);
                GameObject effect = Instantiate(Resources.Load<GameObject>("Particle/1toolstar"));
                effect.transform.SetParent(GameObject.Find("/Canvas").transform, false);
                effect.transform.position = UIEffect.position;
            };
            tool.finishTool();
            DressUpUI._instance.CheckFinish(tool.gameObject.name);
        });
    }
}
