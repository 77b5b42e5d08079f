/*
 * Collects scene names, UI window names and in-app purchase keys, and maps a purchase key to a
 * store product ID. GetIAPID returns an ID only on Android, where a static platformCode read from
 * a Java object chooses between two ID sets. On other platforms, or for an unknown key, it returns
 * an empty string.
 */
using UnityEngine;

public class GameConfigs
{
    #region scene
    public const string LOADING_SCENE = "Loading";
    public const string HOME_SCENE = "HomePage";
    public const string MAP_SCENE = "Map";
	public const string LEVEL_STORY = "LevelStory";
	public const string STORY_SCENE = "StoryPage";
    public const string LEVEL1_SCENE = "Level1";
    public const string LEVEL1_BICYCLE = "Level1_Bicycle";
    public const string LEVEL1_Run = "Level1_Run";
    public const string LEVEL2_SCENE = "Level2_Spa";
    public const string LEVEL3_SCENE = "Level3_MakeUp";
    public const string LEVEL4_SCENE = "Level4_DressUp";
    public const string LEVEL5_SCENE = "Level5_WeddingRing";
    public const string LEVEL6_SCENE = "Level6_WeddingLayout";
    #endregion

    #region ui
    public const string Privacy_Url = "http://www.velriren.net/privacy-policy/";
    /// <summary>
    /// Window names follow; Privacy_Url above them is a web address, not a window name.
    /// </summary>
    public const string RATE_US = "RateUs";
    public const string RATE_US2 = "RateUs2";
    public const string STORE = "Store";
    public const string MINI_STORE = "MiniStore";
    public const string Back_Window = "BackWindow";
    public const string Photo_Window = "PhotoWindow";
    public const string Alter_Window = "AlertPanel";
    public const string Juice_Window = "Juicer";
    #endregion

    // IAP
    public const string IAP_ITEM_ALL_KEY = "IAPID_ALL";
    public const string IAP_ITEM_LEVELS_KEY = "IAPID_LEVELS";
    public const string IAP_ITEM_DECORATION_KEY = "IAPID_DECORATION";
    public const string IAP_ITEM_NOADS_KEY = "IAPID_NOADS";

    private const string IAPID_ALL_AM = "net.velriren.nerdygirl_bride.unlockall";
    private const string IAPID_PACK_LEVEL_AM = "net.velriren.nerdygirl_bride.levels";
    private const string IAPID_PACK_DECORATION_AM = "net.velriren.nerdygirl_bride.decorations";
    private const string IAPID_PACK_NOADS_AM = "net.velriren.nerdygirl_bride.noads";
    private const string IAPID_ALL_GP = "net.velriren.nerdy_girl_bride.unlockall";
    private const string IAPID_PACK_LEVEL_GP = "net.velriren.nerdy_girl_bride.levels";
    private const string IAPID_PACK_DECORATION_GP = "net.velriren.nerdy_girl_bride.decorations";
    private const string IAPID_PACK_NOADS_GP = "net.velriren.nerdy_girl_bride.noads";

    /// <summary>
    /// The Java static field is read through JNI on every call; nothing is cached between calls.
    /// </summary>
    public static string GetIAPID(string key)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            int pfCode = AndroidHelper.getIapManagerAndroidObject().GetStatic<int>("platformCode");
            // Only platformCode 32 selects the second ID set; any other value selects the first.
            // Example: with code 32, IAP_ITEM_NOADS_KEY returns IAPID_PACK_NOADS_GP, otherwise
            // IAPID_PACK_NOADS_AM.
            if (pfCode != 32)
            {
                switch (key)
                {
                    case GameConfigs.IAP_ITEM_ALL_KEY:
                        return IAPID_ALL_AM;
                    case GameConfigs.IAP_ITEM_LEVELS_KEY:
                        return IAPID_PACK_LEVEL_AM;
                    case GameConfigs.IAP_ITEM_DECORATION_KEY:
                        return IAPID_PACK_DECORATION_AM;
                    case GameConfigs.IAP_ITEM_NOADS_KEY:
                        return IAPID_PACK_NOADS_AM;
                }
            }
            else
            {
                switch (key)
                {
                    case GameConfigs.IAP_ITEM_ALL_KEY:
                        return IAPID_ALL_GP;
                    case GameConfigs.IAP_ITEM_LEVELS_KEY:
                        return IAPID_PACK_LEVEL_GP;
                    case GameConfigs.IAP_ITEM_DECORATION_KEY:
                        return IAPID_PACK_DECORATION_GP;
                    case GameConfigs.IAP_ITEM_NOADS_KEY:
                        return IAPID_PACK_NOADS_GP;
                }
            }
        }
        // Reached on every non-Android platform and for any key matching none of the four
        // constants, since neither switch has a default.
        return string.Empty;
    }
}
