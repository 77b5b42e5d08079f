using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A lock over an item. It hides once UnlockManager counts the item unlocked; a tap on a locked one
/// opens the mini store for its type, whose ad reward unlocks CurrentClickItem.
/// </summary>
public class LockIcon : MonoBehaviour, IPointerClickHandler
{
    public static LockIcon CurrentClickItem;
    // The PlayerPrefs key of the timed unlock.
    public string id;
    public LockType type;

    void Start()
    {
        if (UnlockManager.instance.GetSideIconUnlockStatus(this))
        {
            gameObject.SetActive(false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Unlocked since Start (an ad reward or a purchase): the tap only removes the lock.
        if (UnlockManager.instance.GetSideIconUnlockStatus(this))
        {
            gameObject.SetActive(false);
            return;
        }
        CurrentClickItem = this;
        MiniStoreManager miniStore = Singleton<PopWindowMgr>.Instance.Open<MiniStoreManager>(GameConfigs.MINI_STORE, WindowAnimationType.ScaleFromCenter);
        // A tool is unlocked by the levels pack (UnlockManager), so that is the pack it offers.
        miniStore.LoadPack(type == LockType.Tools ? LockType.Level : type);
    }
}
