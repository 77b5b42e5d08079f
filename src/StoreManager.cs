/*
 * Runs the store popup. Start first greys out items the player already owns, then collapses five
 * buttons to zero scale and wires their clicks, and OnOpened grows them back one after another.
 * Each purchase or restore click plays a sound, then shows an alert and stops if the network is
 * unavailable. Otherwise it hands the request to IapManager and closes the window. Ownership is
 * read from PlayerPrefs ints keyed by GameConfigs.GetIAPID, where 1 means bought.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class StoreManager : PopWindow
{
    public Button Close;
    public Button fullPack;
    public Button levels;
    public Button restore;
    public Button decorations;
    public Button noAds;
    public override void Start()
    {
        SetButtonState();
        fullPack.gameObject.GetComponent<RectTransform>().localScale = Vector3.zero;
        levels.gameObject.GetComponent<RectTransform>().localScale = Vector3.zero;
        decorations.gameObject.GetComponent<RectTransform>().localScale = Vector3.zero;
        restore.gameObject.GetComponent<RectTransform>().localScale = Vector3.zero;
        noAds.gameObject.GetComponent<RectTransform>().localScale = Vector3.zero;
        Close.onClick.AddListener(() =>
        {
            base.Close();
        });
        fullPack.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
            // PluginManager.netAvailable is checked before each IapManager call, and when it fails
            // the window stays open.
            if (!PluginManager.netAvailable)
            {
                OnNetUnavailable();
                return;
            }
            Debug.Log("bug all");
            IapManager.instance.BuyAll();
            base.Close();
        });
        noAds.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
            if (!PluginManager.netAvailable)
            {
                OnNetUnavailable();
                return;
            }
            Debug.Log("noAds");
            IapManager.instance.BuyItems("IAPID_NOADS");
            base.Close();
        });
        levels.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
            if (!PluginManager.netAvailable)
            {
                OnNetUnavailable();
                return;
            }
            Debug.Log("levels");
            IapManager.instance.BuyItems("IAPID_LEVELS");
            base.Close();
        });
        decorations.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
            if (!PluginManager.netAvailable)
            {
                OnNetUnavailable();
                return;
            }
            Debug.Log("decorations");
            IapManager.instance.BuyItems("IAPID_DECORATION");
            base.Close();
        });
        restore.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
            if (!PluginManager.netAvailable)
            {
                OnNetUnavailable();
                return;
            }
            Debug.Log("restore");
            IapManager.instance.Restore();
            base.Close();
        });
    }
    void SetButtonState()
    {
        // Owning the full pack greys all four purchasable items. Otherwise only the full-pack
        // button gets the repeating shake.
        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_ALL"), 0) == 1)
        {
            SetGray(fullPack);
            SetGray(levels);
            SetGray(decorations);
            SetGray(noAds);
        }
        else
        {
            Sequence sequence = DOTween.Sequence();
            // A half-second scale shake of strength 0.13 with vibrato 10 and randomness 90 is
            // followed by a half-second interval, and the sequence is set to repeat 1000 times.
            sequence.Append(fullPack.gameObject.GetComponent<RectTransform>().DOShakeScale(0.5f, 0.13f, 10, 90, true).SetDelay(1f)).AppendInterval(0.5f).SetLoops(1000);
        }

        // These checks run after the full-pack branch, so individually bought items are greyed
        // even without the full pack; greying an item twice changes nothing.
        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_DECORATION"), 0) == 1)
        {
            SetGray(decorations);
        }
        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_LEVELS"), 0) == 1)
        {
            SetGray(levels);
        }
        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_NOADS"), 0) == 1)
        {
            SetGray(noAds);
        }

    }

    void SetGray(Button button)
    {
        // Disabling the Button component stops clicks while the image stays visible, tinted gray.
        button.enabled = false;
        button.gameObject.GetComponent<Image>().color = Color.gray;
    }
    protected virtual void OnNetUnavailable()
    {
        // Protected and virtual, so a subclass can replace how the network alert is shown.
        PluginManager.Instance.internalSDk.popAlertDialog("Network is NOT available.");
    }
    protected override void OnOpened()
    {
        Sequence sequence = DOTween.Sequence();
        // Appended tweens run in order, each taking 0.3 s, so the five buttons grow one by one
        // over 1.5 s: full pack, levels, decorations, restore, no ads.
        sequence.Append(fullPack.gameObject.GetComponent<RectTransform>().DOScale(Vector2.one, 0.3f)).Append(levels.gameObject.GetComponent<RectTransform>().DOScale(Vector2.one, 0.3f)).Append(decorations.gameObject.GetComponent<RectTransform>().DOScale(Vector2.one, 0.3f)).Append(restore.gameObject.GetComponent<RectTransform>().DOScale(Vector2.one, 0.3f)).Append(noAds.gameObject.GetComponent<RectTransform>().DOScale(Vector2.one, 0.3f));
    }
}
