// Stand-in for the SDK's analytics helper; it prints the screen events (runs the game's code here; not the SDK).
using System;

public static class EventHelper
{
    public static readonly string[] LevelScreenNames =
    {
        "comb1.0_level1", "comb1.0_level2", "comb1.0_level3", "comb1.0_level4", "comb1.0_level5", "comb1.0_level6"
    };

    public static void sendScreenEvent(string screenName, bool flag = true)
    {
        Console.WriteLine("[Analytics] screen " + screenName);
    }
}
