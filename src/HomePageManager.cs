/*
 * Drives ads and background music for the home page. Unless ads were removed by purchase, it shows
 * two ad placements, positions the lower banner, and subscribes so that a banner ad pauses the
 * music and its removal resumes it. The music starts in every case.
 */
using DG.Tweening;
using UnityEngine;
public class HomePageManager : BasePageManager
{
    public UnityEngine.UI.Button playBtn;
    // Use this for initialization
    private void Awake()
    {
        if (!PluginManager.Instance.IsAdRemovedByIAP)
        {
            PluginManager.Instance.adsPlugin.ShowAd(AdPosition.Bottom);
			PluginManager.Instance.adsPlugin.ShowAd(AdPosition.BannerDown);
			PluginManager.Instance.adsPlugin.SetPosition(AdPosition.BannerDown, 167);
            PluginManager.Instance.OnAdsRemoveHandler += PlayBGMHandler;
            PluginManager.Instance.OnAdsShowHandler += StopBGMHandler;
        }
        AudioManager.Instance.PlayBgMusic(bgMusic,true);
    }
    private void StopBGMHandler(AdType type)
    {
        if (type == AdType.Banner)
        {
            AudioManager.Instance.StopBgMusic();
        }
    }
    private void PlayBGMHandler(AdType type)
    {
        if (type == AdType.Banner)
        {
            AudioManager.Instance.PlayBgMusic(bgMusic,true);
        }
    }
    private void OnDestroy()
    {
        // Unsubscribing keeps PluginManager from calling into this destroyed page, and removing a
        // handler that was never added does nothing.
        PluginManager.Instance.OnAdsRemoveHandler -= PlayBGMHandler;
        PluginManager.Instance.OnAdsShowHandler -= StopBGMHandler;
    }
    // Update is called once per frame
    void Update()
    {
    }
}
