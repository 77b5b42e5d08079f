/*
 * Category tool for the dress-up level. Clicking it stores its type on DressUpUI, dresses the
 * character in item 1 of that category, locks itself and opens the second panel named by toolName.
 * The choices in that panel then go through DressUpUI.ChangeDress using the same type.
 */
using UnityEngine;



public class DressTool : CollisionTriggerTool {


    public string toolName;
    public DressType type;
    /// <summary>
    /// These flags make the veil and flower voice lines play only on the first dress of each, per
    /// instance.
    /// </summary>
    private bool firstPlayVeil;
    private bool firstPlayFlower;
    protected override void Start() {
        base.Start();
        firstPlayVeil = true;
        firstPlayFlower = true;
    }
    protected override void OnClickTool() {

        // Set before anything else, so that later ChangeDress calls apply to this category.
        DressUpUI._instance.cur_type = type;
        Dress();

        SetDragEnable(false);
        SetTouchEnable(false);
        base.enabled = false;
        ShowSecondPanel();
        removeIndicators();

    }
    /// <summary>
    /// Every category starts at item 1, and Veil sets both the front and back layers.
    /// </summary>
    private void Dress() {
        switch (type) {
            case DressType.Flower:
                if (firstPlayFlower) {
                    AudioManager.Instance.PlaySoundEffect("Sound/Lv4/4 - Who will catch my bridal bouquet", 1, 0);
                    firstPlayFlower = false;
                }
                    DressUpUI._instance.role.SetFlower(1);
                break;
            case DressType.Hair:
                DressUpUI._instance.role.SetHair(1);
                break;
            case DressType.Necklace:
                DressUpUI._instance.role.SetNecklace(1);
                break;
            case DressType.Shoes:
                DressUpUI._instance.role.SetShoes(1);
                break;
            case DressType.Veil:
                if (firstPlayVeil) {
                    AudioManager.Instance.PlaySoundEffect("Sound/Lv4/5 - So romantic", 1, 0);
                    firstPlayVeil = false;
                }
                DressUpUI._instance.role.SetVeil(1);
                DressUpUI._instance.role.SetVeilBack(1);
                break;
            case DressType.WeddingDress:
                DressUpUI._instance.role.SetWeddingDress(1);
                break;
        }
    }
    private void ShowSecondPanel() {
        DressUpUI._instance.ShowSecondPanel(toolName);
    }
}
