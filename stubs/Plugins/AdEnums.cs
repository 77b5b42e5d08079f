// Stand-in for the ads SDK's ad kinds and banner places (runs the game's code here; not the SDK).
public enum AdType
{
    Banner,
    BANNER_BOTTOM,
    BANNER_TOP,
    VIDEO_REWARD
}

public enum AdPosition
{
    Bottom,
    BannerDown
}
