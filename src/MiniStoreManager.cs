/*
 * A small store popup for one locked pack. LoadPack picks the pack image and purchase key by
 * LockType. The pack button buys that key, the full button buys everything, the store button opens
 * the full store, and the free button plays a rewarded video. Each purchase or ad button checks
 * network access first and shows an alert, leaving the window open, when there is none. OnOpened
 * scales the pack image and then the store button to full size, 0.3 s each.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MiniStoreManager : PopWindow
{
    public Image given;
    public Button getFree, store, close,full;
    [HideInInspector]
    public string m_IapPackKey;

    public override void Start()
    {
        base.Start();
        given.GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            if (!PluginManager.netAvailable)
            {
                OnNetUnavailable();
                return;
            }
            // Uses the key set by LoadPack, so LoadPack must run before this button is tapped. For
            // a LockType other than Level or Decorations, the key and sprite keep their previous
            // values.
            IapManager.instance.BuyItems(m_IapPackKey);
            Close();
        });
        full.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            if (!PluginManager.netAvailable)
            {
                OnNetUnavailable();
                return;
            }
            Debug.Log("bug all");
            IapManager.instance.BuyAll();
            Close();
        });
        close.onClick.AddListener(() => {
            Close();
        });
        store.onClick.AddListener(() =>
        {
            Close();
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            Singleton<PopWindowMgr>.Instance.Open<StoreManager>("Store", WindowAnimationType.ScaleFromCenter);
        });
        getFree.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            if (!PluginManager.netAvailable)
            {
                OnNetUnavailable();
                return;
            }
            // Handlers are attached only when an ad actually started. The window closes right
            // away, and the handlers stay on PluginManager until a reward arrives or the rewarded
            // video is removed; either event detaches both.
            bool isOK = PluginManager.Instance.ShowRewardAdOrShowCrossIfRewardNotReady(null);
            if (isOK)
            {
                PluginManager.Instance.OnAdsRewardHandler += OnAdsRewardHandler;
                PluginManager.Instance.OnAdsRemoveHandler += OnAdsRemovedHandler;
            }
            Close();
        });
    }

    void OnAdsRewardHandler(string itemName, int amount, bool isSkipped)
    {
        RemoveAllVideoListeners();
        // Unlocks whichever item LockIcon.CurrentClickItem names at reward time, not when the
        // window was opened.
        UnlockManager.instance.SaveSideIconUnlock(LockIcon.CurrentClickItem);
        Close();
    }
    void OnAdsRemovedHandler(AdType adType)
    {
        if (adType == AdType.VIDEO_REWARD)
        {
            RemoveAllVideoListeners();
        }
    }
    void RemoveAllVideoListeners()
    {
        PluginManager.Instance.OnAdsRewardHandler -= OnAdsRewardHandler;
        PluginManager.Instance.OnAdsRemoveHandler -= OnAdsRemovedHandler;
    }

    public void LoadPack(LockType type)
    {
        switch (type)
        {
            case LockType.Level:
                given.sprite = Resources.Load<Sprite>("MinStore/Levels_pack");
                m_IapPackKey = "IAPID_LEVELS";
                break;
            case LockType.Decorations:
                given.sprite = Resources.Load<Sprite>("MinStore/Decorations_pack");
                m_IapPackKey = "IAPID_DECORATION";
                break;
        }
    }
    protected override void OnOpened()
    {
        DG.Tweening.Sequence seq = DOTween.Sequence();
        seq.Append(given.rectTransform.DOScale(Vector2.one, 0.3f)).Append(store.gameObject.GetComponent<RectTransform>().DOScale(Vector2.one, 0.3f));
    }

    protected virtual void OnNetUnavailable()
    {
        PluginManager.Instance.internalSDk.popAlertDialog("Network is NOT available.");
    }
}
