using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rate pop-up: rate opens the store page at url, records it and closes; close only closes.
/// </summary>
public class RateUS : PopWindow
{
    public Button rate, close;
    // The store page; set on the prefab.
    public string url;

    public override void Start()
    {
        base.Start();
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
