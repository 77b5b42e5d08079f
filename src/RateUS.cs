using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rate pop-up: rate opens the store page at url, records it and closes; close only closes.
/// </summary>
public class RateUS : PopWindow
{
    public Button rate, close;
    // The store page of this game, whose id is what its purchase ids have before the last dot.
    public string url;

    public override void Start()
    {
        base.Start();
        string id = GameConfigs.GetIAPID(GameConfigs.IAP_ITEM_ALL_KEY);
        if (id.Length > 0)
        {
            url = "market://details?id=" + id.Substring(0, id.LastIndexOf('.'));
        }
        rate.onClick.AddListener(() =>
        {
            Application.OpenURL(url);
            UnlockManager.instance.SaveRateused();
            Close();
        });
        close.onClick.AddListener(() =>
        {
            Close();
        });
    }
}
