// Stand-in for the SDK's in-app purchase manager; it prints and never completes a purchase (runs the game's code here; not the SDK).
using System;

public class IapManager
{
    public static readonly IapManager instance = new IapManager();

    public void BuyItems(string key)
    {
        Console.WriteLine("[IAP] buy " + key + ": no store here");
    }

    public void BuyAll()
    {
        Console.WriteLine("[IAP] buy all: no store here");
    }

    public void Restore()
    {
        Console.WriteLine("[IAP] restore: no store here");
    }
}
