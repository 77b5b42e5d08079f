using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads art from the StreamingAssets folder by relative path and calls back with it. A missing
/// file logs an error and calls nothing.
/// </summary>
public class ResManager
{
    private static ResManager _instance;
    public static ResManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ResManager();
            }
            return _instance;
        }
    }

    private Dictionary<string, Texture2D> m_textures = new Dictionary<string, Texture2D>();

    /// <summary>
    /// The sprite covers the whole texture; the pivot defaults to the centre.
    /// </summary>
    public void LoadSpriteFromStreamingAsset(string path, Action<Sprite> callback, Vector2? pivot = null, bool cache = true)
    {
        Texture2D tex = LoadTexture(path, cache, false);
        if (tex != null)
        {
            callback(Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), pivot ?? new Vector2(0.5f, 0.5f)));
        }
    }

    public void LoadTexture2DFromStreamingAsset(string path, Action<Texture2D> callback, bool cache = true, bool mipmap = false)
    {
        Texture2D tex = LoadTexture(path, cache, mipmap);
        if (tex != null)
        {
            callback(tex);
        }
    }

    /// <summary>
    /// A cached texture is handed out again whatever cache and mipmap say.
    /// </summary>
    private Texture2D LoadTexture(string path, bool cache, bool mipmap)
    {
        Texture2D tex;
        if (m_textures.TryGetValue(path, out tex) && tex != null)
        {
            return tex;
        }
        string file = Path.Combine(Application.streamingAssetsPath, path);
        if (!File.Exists(file))
        {
            Debug.LogError("StreamingAsset not found: " + path);
            return null;
        }
        tex = new Texture2D(2, 2, TextureFormat.RGB24, mipmap);
        tex.LoadImage(File.ReadAllBytes(file));
        tex.name = path;
        if (cache)
        {
            m_textures[path] = tex;
        }
        return tex;
    }
}
