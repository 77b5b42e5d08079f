/*
 * Walks the game's pop-up windows and unlock rules through taps, scene loads and stored purchase
 * flags, asserting what each window shows, which scene becomes active and what the log records.
 * Window registers a factory under Prefab/Window/name that builds and wires a window, Level builds
 * a level screen under the root Canvas, and Open finds an open window of a type under /Canvas. Buy
 * writes the purchase flag for a key's IAP id, which the unlock and store checks then read back.
 * Network and ad tests first see the refused path, then set PluginManager's flags to see the
 * accepted one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WindowTests : GameTest
{
    // Notes whether the UI canvas was ever off during a frame's late update.
    class CanvasProbe : MonoBehaviour
    {
        public bool sawHidden;

        void LateUpdate()
        {
            // The |= keeps the flag once set, so one hidden frame passes the check even when the
            // canvas is enabled again later.
            sawHidden |= !GetComponent<Canvas>().enabled;
        }
    }

    // A level screen as its scene holds it: the UI root and the level's controller.
    static UIController Level()
    {
        UIController level = null;
        Build(() => level = SceneBuilder.Add<UIController>(SceneBuilder.Roots().transform));
        Frames(0.1f);
        return level;
    }

    static T Open<T>() where T : PopWindow
    {
        // GetComponentInChildren skips inactive objects by default, so a hidden or destroyed
        // window reads as null or false.
        return GameObject.Find("/Canvas").GetComponentInChildren<T>();
    }

    // A window prefab wired as the game's holds it.
    static void Window<T>(string name, Action<T> wire) where T : PopWindow
    {
        Resources.Register("Prefab/Window/" + name, () =>
        {
            T window = SceneBuilder.Fill(new GameObject(name).AddComponent<T>());
            wire(window);
            return window.gameObject;
        });
    }

    static LockIcon Lock(string id, LockType type)
    {
        LockIcon icon = new GameObject(id).AddComponent<LockIcon>();
        icon.id = id;
        icon.type = type;
        return icon;
    }

    static void Buy(string key)
    {
        // Stores 1 under the store-specific IAP id for key, which makes the pack's unlock checks
        // below pass.
        PlayerPrefs.SetInt(GameConfigs.GetIAPID(key), 1);
    }

    [Fact]
    public void BackFromLevelAsksThenGoesToMapThroughLoading()
    {
        Scenes.Register();
        SceneManager.Register("Map", () => SceneBuilder.Roots());
        UIController level = Level();
        TouchScreen.Tap(level.backMap.gameObject);
        Frames(0.4f);
        BackWindow back = Open<BackWindow>();
        // The back window shows the back-to-map background; No and Close each dismiss it without
        // leaving the level.
        Assert.Same(back.backMapBg, back.bg.sprite);
        TouchScreen.Tap(back.no.gameObject);
        Frames(0.4f);
        Assert.False(Open<BackWindow>());
        TouchScreen.Tap(level.backMap.gameObject);
        Frames(0.4f);
        TouchScreen.Tap(Open<BackWindow>().close.gameObject);
        Frames(0.4f);
        Assert.False(Open<BackWindow>());
        Assert.NotEqual("Loading", SceneManager.GetActiveScene().name);
        TouchScreen.Tap(level.backMap.gameObject);
        Frames(0.4f);
        TouchScreen.Tap(Open<BackWindow>().yes.gameObject);
        Frames(0.1f);
        // Of the three answers, only Yes switches to the Loading scene, which has moved on to Map
        // by 4.5 s.
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Frames(4.5f);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BackWindowResetFromHomeGoHomeAndExit()
    {
        Scenes.Register();
        Singleton<GameManager>.Instance.SetMaxLevel(3);
        SceneManager.LoadScene("HomePage");
        Frames(6);
        TouchScreen.Tap(HomePage._instance.reset.gameObject);
        Frames(0.4f);
        BackWindow back = Open<BackWindow>();
        Assert.Same(back.resetGameBg, back.bg.sprite);
        TouchScreen.Tap(back.yes.gameObject);
        // Reset's Yes acts within the tap itself: the unlocked map level is back to 1 and
        // levelClick[1] is false before any frame passes.
        Assert.Equal(1, UnlockManager.instance.GetUnlockMapLevel());
        Assert.False(Singleton<GameManager>.Instance.levelClick[1]);
        Frames(0.4f);
        back = Singleton<PopWindowMgr>.Instance.Open<BackWindow>("BackWindow", WindowAnimationType.ScaleFromCenter);
        back.SetBgAndClick(BackType.ExitGame);
        TouchScreen.Tap(back.yes.gameObject);
        // ExitGame's Yes quits at once, seen only as the log line.
        Assert.Contains("Application would quit", Log);
        Frames(0.4f);
        // Even with SCENE_NAME set to Map, Home's Yes ends on HomePage after 5 s.
        LoadingManager.SCENE_NAME = "Map";
        back = Singleton<PopWindowMgr>.Instance.Open<BackWindow>("BackWindow", WindowAnimationType.ScaleFromCenter);
        back.SetBgAndClick(BackType.Home);
        Frames(0.4f);
        TouchScreen.Tap(back.yes.gameObject);
        Frames(5);
        Assert.Equal("HomePage", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PhotoIsTakenWithoutUiShownSavedSharedAndClosed()
    {
        // The mask starts inactive, so the later check proves the window turns it on.
        Window<PhotoWindow>("PhotoWindow", p => p.mask.SetActive(false));
        UIController level = Level();
        Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        CanvasProbe probe = canvas.gameObject.AddComponent<CanvasProbe>();
        string album = Path.Combine(Application.persistentDataPath, "Album");
        // Files already in the album are remembered, so Single finds the save as the one new file
        // and fails if the tap wrote none or more than one.
        string[] before = Directory.Exists(album) ? Directory.GetFiles(album) : new string[0];
        TouchScreen.Tap(level.takePhoto.gameObject);
        Frames(0.4f);
        PhotoWindow photo = Open<PhotoWindow>();
        // The canvas was off during some frame after the tap and is on again once the window
        // shows, and the photo is as wide as the screen.
        Assert.True(probe.sawHidden && canvas.enabled && photo.mask.activeSelf);
        Assert.Equal(Screen.width, photo.photo.sprite.texture.width);
        TouchScreen.Tap(photo.save.gameObject);
        string file = Directory.GetFiles(album).Except(before).Single();
        byte[] png = File.ReadAllBytes(file);
        File.Delete(file);
        Assert.Equal(".png", Path.GetExtension(file));
        // Bytes 1 to 3 of a PNG file are the ASCII letters PNG, after the signature's first byte
        // 0x89.
        Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(png, 1, 3));
        TouchScreen.Tap(photo.share.gameObject);
        Assert.Contains("[Share] share the photo", Log);
        TouchScreen.Tap(photo.close.gameObject);
        Frames(0.4f);
        Assert.False(Open<PhotoWindow>());
        // Closing the window also clears ScreenShotPlugin.imgBytes.
        Assert.Null(ScreenShotPlugin.imgBytes);
    }

    [Fact]
    public void StoreFromHomeGrowsButtonsAndBuysOnlyThroughTheStoreWithNetwork()
    {
        Scenes.Register();
        SceneManager.LoadScene("HomePage");
        Frames(6);
        TouchScreen.Tap(HomePage._instance.store.gameObject);
        Frames(0.75f);
        StoreManager store = Open<StoreManager>();
        // At 0.75 s the store's buttons are at different stages: fullPack full size, levels part
        // grown and noAds not started; noAds is full by 1.95 s, and moreGame is hidden while the
        // store is open.
        Assert.False(HomePage._instance.moreGame.gameObject.activeSelf);
        Assert.Equal(1f, store.fullPack.transform.localScale.x, 3);
        Assert.InRange(store.levels.transform.localScale.x, 0.1f, 0.9f);
        Assert.Equal(0f, store.noAds.transform.localScale.x);
        Frames(1.2f);
        Assert.Equal(1f, store.noAds.transform.localScale.x, 3);
        TouchScreen.Tap(store.levels.gameObject);
        // Without network the tap only alerts and sends no IAP request.
        Assert.Contains("[Alert] Network is NOT available.", Log);
        Assert.DoesNotContain("[IAP]", Log);
        PluginManager.netAvailable = true;
        TouchScreen.Tap(store.levels.gameObject);
        Assert.Contains("[IAP] buy IAPID_LEVELS", Log);
        Frames(0.4f);
        Assert.False(Open<StoreManager>());
        Assert.True(HomePage._instance.moreGame.gameObject.activeSelf);
        // With network the buy request is logged and the store closes, but the request alone
        // stores no purchase flag.
        Assert.Equal(0, PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_LEVELS"), 0));
    }

    [Fact]
    public void StoreGreysBoughtItemsAndRestores()
    {
        Scenes.Register();
        Build(() => SceneBuilder.Roots());
        Buy("IAPID_DECORATION");
        Buy("IAPID_NOADS");
        PluginManager.netAvailable = true;
        StoreManager store = Singleton<PopWindowMgr>.Instance.Open<StoreManager>("Store", WindowAnimationType.ScaleFromCenter);
        Frames(2);
        // Bought items are tinted Color.gray, an unbought one is not, and taps on bought items
        // send no IAP request while restore still is.
        Assert.Equal(Color.gray, store.decorations.GetComponent<Image>().color);
        Assert.Equal(Color.gray, store.noAds.GetComponent<Image>().color);
        Assert.NotEqual(Color.gray, store.levels.GetComponent<Image>().color);
        TouchScreen.Tap(store.decorations.gameObject);
        TouchScreen.Tap(store.noAds.gameObject);
        Assert.DoesNotContain("[IAP]", Log);
        TouchScreen.Tap(store.restore.gameObject);
        Assert.Contains("[IAP] restore", Log);
        Frames(0.4f);
        Buy("IAPID_ALL");
        store = Singleton<PopWindowMgr>.Instance.Open<StoreManager>("Store", WindowAnimationType.ScaleFromCenter);
        Frames(2);
        // Buying IAPID_ALL greys fullPack and levels too, and fullPack then sends no buy request.
        Assert.All(new[] { store.fullPack, store.levels }, b => Assert.Equal(Color.gray, b.GetComponent<Image>().color));
        TouchScreen.Tap(store.fullPack.gameObject);
        Assert.DoesNotContain("[IAP] buy", Log);
    }

    [Fact]
    public void MiniStoreFromLockOffersPackAndUnlocksOnlyOnReward()
    {
        Scenes.Register();
        // Adds a Button to the given image, which the test taps as the mini store's buy button.
        Window<MiniStoreManager>(GameConfigs.MINI_STORE, m => m.given.gameObject.AddComponent<Button>());
        LockIcon icon = null, tool = null;
        Build(() =>
        {
            SceneBuilder.Roots();
            icon = Lock("deco_veil", LockType.Decorations);
            tool = Lock("tool_brush", LockType.Tools);
        });
        Frames(0.1f);
        TouchScreen.Tap(icon.gameObject);
        Frames(0.4f);
        MiniStoreManager mini = Open<MiniStoreManager>();
        // A decorations lock offers the decorations pack.
        Assert.Equal("MinStore/Decorations_pack", mini.given.sprite.name);
        TouchScreen.Tap(mini.given.gameObject);
        TouchScreen.Tap(mini.getFree.gameObject);
        // With netAvailable false the alert is logged and the mini store stays open.
        Assert.Contains("[Alert] Network is NOT available.", Log);
        Assert.True(Open<MiniStoreManager>());
        PluginManager.netAvailable = true;
        TouchScreen.Tap(mini.given.gameObject);
        // With network, given buys IAPID_DECORATION for a decorations lock, while the tools lock
        // at the end buys IAPID_LEVELS.
        Assert.Contains("[IAP] buy IAPID_DECORATION", Log);
        Frames(0.4f);
        TouchScreen.Tap(icon.gameObject);
        Frames(0.4f);
        // The store button swaps the mini store for the full store.
        TouchScreen.Tap(Open<MiniStoreManager>().store.gameObject);
        Frames(0.4f);
        Assert.True(Open<StoreManager>());
        Assert.False(Open<MiniStoreManager>());
        TouchScreen.Tap(icon.gameObject);
        Frames(0.4f);
        TouchScreen.Tap(Open<MiniStoreManager>().getFree.gameObject);
        // With no reward video ready, getFree logs so and unlocks nothing: tapping the icon again
        // leaves it shown.
        Assert.Contains("[Ads] no reward video ready", Log);
        TouchScreen.Tap(icon.gameObject);
        Assert.True(icon.gameObject.activeSelf);
        Frames(0.4f);
        PluginManager.rewardReady = true;
        TouchScreen.Tap(Open<MiniStoreManager>().getFree.gameObject);
        // The icon unlocks only once the reward comes back through GiveReward; after that a tap on
        // it hides it.
        PluginManager.Instance.GiveReward("unlock", 1);
        Assert.True(UnlockManager.instance.GetSideIconUnlockStatus(icon));
        TouchScreen.Tap(icon.gameObject);
        Assert.False(icon.gameObject.activeSelf);
        TouchScreen.Tap(tool.gameObject);
        Frames(0.4f);
        TouchScreen.Tap(Open<MiniStoreManager>().given.gameObject);
        Assert.Contains("[IAP] buy IAPID_LEVELS", Log);
    }

    [Fact]
    public void TimedUnlockLastsOneDay()
    {
        UnlockManager unlock = UnlockManager.instance;
        LockIcon icon = Lock("deco_flower", LockType.Decorations);
        Assert.False(unlock.GetSideIconUnlockStatus(icon));
        unlock.SaveSideIconUnlock(icon);
        Assert.True(unlock.GetSideIconUnlockStatus(icon));
        // The stored value is the unlock time in ticks: 23.9 hours ago still passes both checks
        // and 24.1 hours ago fails both, so an unlock lasts one day.
        PlayerPrefs.SetString(icon.id, (DateTime.Now - TimeSpan.FromHours(23.9)).Ticks.ToString());
        Assert.True(unlock.GetSideIconUnlockStatus(icon));
        Assert.True(unlock.GetToolUnlockStatus(icon));
        PlayerPrefs.SetString(icon.id, (DateTime.Now - TimeSpan.FromHours(24.1)).Ticks.ToString());
        Assert.False(unlock.GetSideIconUnlockStatus(icon));
        Assert.False(unlock.GetToolUnlockStatus(icon));
    }

    [Fact]
    public void MapLevelOnlyRisesUntilReset()
    {
        UnlockManager unlock = UnlockManager.instance;
        unlock.SetUnlockMapLevel(4);
        unlock.SetUnlockMapLevel(2);
        // The lower level is ignored, so 4 stays.
        Assert.Equal(4, unlock.GetUnlockMapLevel());
        UnlockManager.currentLv = 3;
        unlock.SaveCurrentlv();
        unlock.ResetMapLevel();
        // ResetMapLevel brings the unlocked level back to 1, and Init then reads currentLv as 1
        // even though 3 was saved before the reset.
        Assert.Equal(1, unlock.GetUnlockMapLevel());
        // The reset level is what the next launch reads.
        unlock.Init();
        Assert.Equal(1, UnlockManager.currentLv);
    }

    [Fact]
    public void PacksUnlockWhatTheyName()
    {
        UnlockManager unlock = UnlockManager.instance;
        LockIcon deco = Lock("deco_1", LockType.Decorations);
        LockIcon tool = Lock("tool_1", LockType.Tools);
        Buy("IAPID_DECORATION");
        // The decoration pack unlocks decoration icons and counts as all content, but not tools,
        // all levels or the Level2 map scene.
        Assert.True(unlock.GetSideIconUnlockStatus(deco) && unlock.GetUnlockAllContent());
        Assert.False(unlock.GetSideIconUnlockStatus(tool) || unlock.GetUnlockAllLevel() || unlock.GetMapSceneUnlockStatus("Level2"));
        Buy("IAPID_LEVELS");
        // The levels pack adds tools, all levels and Level2, yet the two packs together still do
        // not count as the full version.
        Assert.True(unlock.GetSideIconUnlockStatus(tool) && unlock.GetToolUnlockStatus(tool) && unlock.GetUnlockAllLevel());
        Assert.True(unlock.GetMapSceneUnlockStatus("Level2"));
        Assert.False(unlock.GetUnlockFullVersion());
        // DeleteAll clears both flags, so the full pack is checked alone; it passes every check
        // here.
        PlayerPrefs.DeleteAll();
        Buy("IAPID_ALL");
        Assert.True(unlock.GetSideIconUnlockStatus(deco) && unlock.GetSideIconUnlockStatus(tool) && unlock.GetUnlockFullVersion());
        Assert.True(unlock.GetUnlockAllLevel() && unlock.GetUnlockAllContent());
    }

    [Fact]
    public void IapIdsFollowTheStoreCode()
    {
        string[] keys = { "IAPID_ALL", "IAPID_LEVELS", "IAPID_DECORATION", "IAPID_NOADS", "IAPID_OTHER" };
        string[] items = { "ALL", "PACK_LEVEL", "PACK_DECORATION", "PACK_NOADS" };
        // Reads the private static fields named IAPID_<item>_<store> by reflection, and appends an
        // empty id for the unknown key IAPID_OTHER.
        Func<string, IEnumerable<string>> ids = store => items.Select(i => (string)typeof(GameConfigs)
            .GetField("IAPID_" + i + "_" + store, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Append("");
        Assert.Equal(ids("AM"), keys.Select(GameConfigs.GetIAPID));
        // platformCode 32 makes GetIAPID return the GP fields; the finally block puts the code
        // back to 0 even when the assertion fails.
        plugins.IapManagerAndroid.platformCode = 32;
        try
        {
            Assert.Equal(ids("GP"), keys.Select(GameConfigs.GetIAPID));
        }
        finally
        {
            plugins.IapManagerAndroid.platformCode = 0;
        }
    }
}
