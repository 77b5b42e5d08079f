// Stand-in for Unity's Application and RuntimePlatform (runs the game's code here; not the engine).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor,
        WindowsEditor,
        Android
    }

    // The game runs as on its device; its folders lie next to the built game.
    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName; }
        }

        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application would open " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application would quit");
        }
    }
}
