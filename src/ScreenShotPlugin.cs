/*
 * Captures the screen into a texture and keeps its PNG bytes in one static field that the other
 * methods share. Saving, writing to the album and sharing act only after Capture has filled those
 * bytes. Album and share calls do anything only on Android. Clear drops the bytes, and those
 * methods then do nothing until the next Capture.
 */
using System.IO;
using UnityEngine;

public class ScreenShotPlugin
{
    static byte[] m_bytes;


    public static byte[] imgBytes
    {
        get { return m_bytes; }
    }
    public static Texture2D Capture()
    {
        var width = Screen.width;
        var height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // The PNG is encoded before Compress, so the stored bytes hold the uncompressed RGB24
        // pixels.
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);
        m_bytes = tex.EncodeToPNG();
        tex.Compress(false);
        tex.Apply();
        return tex;
    }

    static string SaveToLocal()
    {
        if (m_bytes != null && m_bytes.Length > 0)
        {
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                // Removes the trailing "Assets" (6 characters) from dataPath to get the project
                // root. For example, "/proj/Assets" becomes "/proj/screenshot.png".
                string localPath = Application.dataPath.Substring(0, Application.dataPath.Length - 6) + "/screenshot.png";
                File.WriteAllBytes(localPath, m_bytes);
                return localPath;
            }
            else
            {
                string localPath = Application.persistentDataPath + "/screenshot.png";
                File.WriteAllBytes(localPath, m_bytes);
                return localPath;
            }
        }

        // Null means nothing was captured, so nothing was written.
        return null;
    }

    public static void ScreenshotWriteToAlbum()
    {
        if (m_bytes != null && m_bytes.Length > 0)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // The bytes and their length go to the Java class's static `saveImage`.
                using (AndroidJavaClass jc = new AndroidJavaClass("plugins.ScreenShot"))
                    jc.CallStatic("saveImage", m_bytes, m_bytes.Length);
            }
        }
    }

    public static void SendEmail()
    {
        if (m_bytes != null && m_bytes.Length > 0)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // The stored bytes are checked here but not passed to `share`.
                using (AndroidJavaClass jc = new AndroidJavaClass("plugins.ScreenShot"))
                    jc.CallStatic("share");
            }
        }
    }

    public static void SetGameObject(string gameObjectName)
    {
    }

    public static void Clear()
    {
        m_bytes = null;
    }
}
