// Stand-in for the device's store bridge class, reached through AndroidJavaObject (runs the game's code here; not the device).
namespace plugins
{
    public class IapManagerAndroid
    {
        // Any code but 32 gives the game's default (_AM) product ids.
        public static int platformCode = 0;
    }
}
