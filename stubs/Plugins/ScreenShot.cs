// Stand-in for the device's screenshot bridge, reached through AndroidJavaClass (runs the game's code here; not the device).
using System;
using System.IO;
using UnityEngine;

namespace plugins
{
    public class ScreenShot
    {
        // Writes the PNG into the album folder under a fresh file name.
        public static void saveImage(byte[] bytes, int length)
        {
            string dir = Path.Combine(Application.persistentDataPath, "Album");
            Directory.CreateDirectory(dir);
            string name = "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
            string path = Path.Combine(dir, name + ".png");
            for (int i = 1; File.Exists(path); i++)
            {
                path = Path.Combine(dir, name + "_" + i + ".png");
            }
            using (FileStream f = File.Create(path))
            {
                f.Write(bytes, 0, length);
            }
            Console.WriteLine("[Album] saved " + Path.GetFileName(path));
        }

        public static void share()
        {
            Console.WriteLine("[Share] share the photo");
        }
    }
}
