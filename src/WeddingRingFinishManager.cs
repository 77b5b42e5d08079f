/*
 * Sits on an OK button that closes the second panel for its tool. A press hides the panel, reports
 * the tool by its GameObject name, then finishes and locks the tool. For tool5 it also enables
 * dragging of tool6. The tool's OnFinished event plays a sparkle at UIEffect.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WeddingRingFinishManager : MonoBehaviour {
    Button OK;
    public BaseTool tool;
    public Transform UIEffect;
    void Start()
    {
        OK=GetComponent<Button>();
        // Subscribed once, so the sparkle plays once for each finishTool.
        tool.OnFinished+=(BaseTool tool)=>{
            AudioManager.Instance.PlaySoundEffect("Sound/UI/shiny",1,0f);
            GameObject particle=GameObject.Instantiate(
            Resources.Load<GameObject>("Particle/1toolstar"));
            particle.transform.SetParent(GameObject.Find("/Canvas").transform,false);
            particle.transform.position=UIEffect.position;
        };
        OK.onClick.AddListener(()=>{
            WeddingRingUI._instance.HideSecondPanel();
            WeddingRingUI._instance.CheckFinish(tool.gameObject.name);
            tool.finishTool ();
            tool.GetComponent<UGUIDrag> ().enabled=false;
            tool.SetDragEnable (false);
            tool.SetTouchEnable (false);
            if(tool.name=="tool5") WeddingRingUI._instance.FinishSelectStone();
        });
    }
}
