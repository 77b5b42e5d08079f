// Stand-in for the ads SDK's banner plugin; it prints what it would show (runs the game's code here; not the SDK).
using System;

public class AdsPlugin
{
    public void ShowAd(AdPosition position)
    {
        Console.WriteLine("[Ads] ShowAd " + position);
    }

    public void ShowAd(int position)
    {
        Console.WriteLine("[Ads] ShowAd " + (AdType)position);
    }

    public void SetPosition(AdPosition position, int offset)
    {
        Console.WriteLine("[Ads] SetPosition " + position + " " + offset);
    }

    public void SetPosition(int position, int offset)
    {
        Console.WriteLine("[Ads] SetPosition " + (AdType)position + " " + offset);
    }
}
