// Stand-in for the SDK's native dialogs; it prints the alert (runs the game's code here; not the SDK).
using System;

public class InternalSDK
{
    public void popAlertDialog(string message)
    {
        Console.WriteLine("[Alert] " + message);
    }
}
