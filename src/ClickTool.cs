/*
 * Turns a UI Toggle into a wedding-ring picker. Every value change grows Ok to full scale over one
 * second. Switching on passes this object's index to the WeddingRingUI singleton, using the setter
 * chosen by type.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ClickTool : MonoBehaviour {
   private Toggle toggle;
    public int index;
    public GameObject Ok;
    public ClickType type;
    public enum ClickType
    {
        Ring,
        DirtyRing,
        Stone,
        Diamond
    }
    void Start () {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener((isOn) => {
            Ok.transform.DOScale(1, 1f);
            if (isOn) {
                Click();
            }
        });
    }
    /// <summary>
    /// Only Diamond, Ring and Stone have cases; any other type does nothing here.
    /// </summary>
    void Click() {
        switch (type)
        {
            case ClickType.Diamond:
                WeddingRingUI._instance.SetDiamond(index);
                break;
            case ClickType.Ring:
                WeddingRingUI._instance.SetRing(index);
                break;
            case ClickType.Stone:
                WeddingRingUI._instance.SetDeskStone(index);
                break;
        }
    }
}
