// Stand-in for the SDK's PluginManager: ads, network check, rewards; no ads, no network here (runs the game's code here; not the SDK).
using System;

public class PluginManager
{
    public static readonly PluginManager Instance = new PluginManager();

    // No network on this machine; only a test's own code sets it.
    public static bool netAvailable;

    public bool IsAdRemovedByIAP;
    public bool isIap;
    public readonly AdsPlugin adsPlugin = new AdsPlugin();
    public readonly InternalSDK internalSDk = new InternalSDK();

#pragma warning disable CS0067 // no ad is ever shown here, so the show and remove events are never raised
    public event Action<AdType> OnAdsShowHandler;
    public event Action<AdType> OnAdsRemoveHandler;
    public event Action<string, int, bool> OnAdsRewardHandler;
#pragma warning restore CS0067

    // Answers at once with this machine's state.
    public void AddNetworkCheckCallBack(Action<string> callback)
    {
        callback(netAvailable ? "true" : "false");
    }

    // No reward video is ever ready here; only a test's own call readies one, for one show.
    public static bool rewardReady;

    public bool ShowRewardAdOrShowCrossIfRewardNotReady(string placement)
    {
        bool ready = rewardReady;
        rewardReady = false;
        Console.WriteLine(ready ? "[Ads] reward video shown" : "[Ads] no reward video ready");
        return ready;
    }

    // Test-only: the shown reward video was watched to its end.
    public void GiveReward(string itemName, int amount)
    {
        OnAdsRewardHandler?.Invoke(itemName, amount, false);
    }
}
