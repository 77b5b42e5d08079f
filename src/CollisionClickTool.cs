/*
 * Choice button in the dress-up second panel. Any toggle change grows Ok to full scale, and
 * switching on asks DressUpUI to apply toolIndex to its current dress category.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CollisionClickTool : CollisionTriggerTool {

    public int toolIndex;
    public GameObject Ok;

    Toggle toggle;
    protected override void Start() {
        base.Start();
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener((isOn) => {
            Ok.transform.DOScale(1, 1f);
            if (isOn) {
                DressUpUI._instance.ChangeDress(toolIndex);
            }
        });
    }
    /// <summary>
    /// Also turns every collider in the base class's colliders list back on.
    /// </summary>
    public override void ResetStatus()
    {
        base.ResetStatus();
        foreach (Collider2D collider in colliders)
        {
            collider.enabled = true;
        }
    }
}
