// Stand-in for the SDK's Android helper, which hands out the store bridge object (runs the game's code here; not the SDK).
using UnityEngine;

public static class AndroidHelper
{
    public static AndroidJavaObject getIapManagerAndroidObject()
    {
        return new AndroidJavaObject("plugins.IapManagerAndroid");
    }
}
