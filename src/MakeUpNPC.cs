/*
 * Applies makeup choices. Each setter stores the index on GameManager, loads
 * "<folder>/<folder>_<index>.png" from streaming assets and hands the texture to the matching
 * BrushTool when it arrives. Example: SetBlush(2) loads "blusher/blusher_2.png" into blush.
 */
using UnityEngine;

public class MakeUpNPC : MonoBehaviour {

    public BrushTool eyeline;
    public BrushTool eyelash;
    public BrushTool blush;
    public void SetEyeLash(int index) {
        Singleton<GameManager>.Instance.eyelashIndex = index;
        string url = "eyelash/eyelash_" + index + ".png";
        ResManager.Instance.LoadTexture2DFromStreamingAsset(url, (tex) => {
            eyelash.SetPaintTexture(tex);
        });
    }
    /// <summary>
    /// The index is stored at once, while the texture is set only in the load callback.
    /// </summary>
    public void SetEyeLine(int index) {
        Singleton<GameManager>.Instance.eyelineInex = index;
        string url = "eyeline/eyeline_" + index + ".png";
        ResManager.Instance.LoadTexture2DFromStreamingAsset(url, (tex) => {
            eyeline.SetPaintTexture(tex);
        });
    }
    public void SetBlush(int index) {
        Singleton<GameManager>.Instance.blusherIndex = index;
        string url = "blusher/blusher_" + index + ".png";
        ResManager.Instance.LoadTexture2DFromStreamingAsset(url, (tex) => {
            blush.SetPaintTexture(tex);
        });
    }
}
