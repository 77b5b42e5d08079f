/*
 * Holds the dress-up character's costume layers: Bones2D slots that swap body parts, and
 * SpriteRenderers for added items. Each setter builds a streaming-asset path from its index and
 * loads the sprite asynchronously through ResManager. Only inside the callback does it assign the
 * sprite and show the renderer, and for dress, hair and shoes it also switches the matching slots
 * to display 1. reset returns every slot to display 0 and hides every renderer.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;
using Bones2D;

public class DressUpNPC : MonoBehaviour{

    public Slot top;
    public Slot bottom;
    public Slot shoes;
    public Slot hair;
    
    public SpriteRenderer wedding_dress;

    public SpriteRenderer veil;
    public SpriteRenderer shoes_dress;
    public SpriteRenderer flower;
    public SpriteRenderer necklace;
    public SpriteRenderer hair_dress;
    public SpriteRenderer veilBack;

    void Start()
    {
        reset();
    }
    /// <summary>
    /// Called from Start, so the character begins with every slot at display 0 and every added item
    /// hidden.
    /// </summary>
    public void reset() {
        top.displayIndex = 0;
        bottom.displayIndex = 0;
        shoes.displayIndex = 0;
        hair.displayIndex = 0;
        wedding_dress.gameObject.SetActive(false);
        veil.gameObject.SetActive(false);
        shoes_dress.gameObject.SetActive(false);
        flower.gameObject.SetActive(false);
        necklace.gameObject.SetActive(false);
        hair_dress.gameObject.SetActive(false);
        veilBack.gameObject.SetActive(false);
    }
    /// <summary>
    /// Example: index 3 loads "weddingdress/weddingdress_3.png". When it arrives, the top and
    /// bottom slots switch to display 1 before the dress renderer is shown.
    /// </summary>
    public void SetWeddingDress(int index)
    {

        string url = "weddingdress/weddingdress_" + index + ".png";

        ResManager.Instance.LoadSpriteFromStreamingAsset(url, (sp) => { wedding_dress.sprite = sp;
            top.displayIndex = 1;
            bottom.displayIndex = 1;
            wedding_dress.gameObject.SetActive(true);}
        , new Vector2(0.5f, 0.5f));
    }
    public void SetNecklace(int index) {
        string url = "necklace/necklace_" + index + ".png";

        ResManager.Instance.LoadSpriteFromStreamingAsset(url, (sp) => {
            necklace.sprite = sp;
            necklace.gameObject.SetActive(true);
        }
        , new Vector2(0.5f, 0.5f));
    }
    /// <summary>
    /// Loads only the front veil; SetVeilBack handles the rear layer, and callers set both.
    /// </summary>
    public void SetVeil(int index) {
        string url = "veil/veilA_" + index + ".png";

        ResManager.Instance.LoadSpriteFromStreamingAsset(url, (sp) => {
            veil.sprite = sp;
            veil.gameObject.SetActive(true);
        }
        , new Vector2(0.5f, 0.5f));
    }
    /// <summary>
    /// The hair slot switches to display 1 only after the sprite has loaded, at the same time
    /// hair_dress is shown.
    /// </summary>
    public void SetHair(int index)
    {
        string url = "hair/hair_" + index + ".png";

        ResManager.Instance.LoadSpriteFromStreamingAsset(url, (sp) => {
            hair_dress.sprite = sp;
            hair.displayIndex = 1;
            hair_dress.gameObject.SetActive(true);
        }
        , new Vector2(0.5f, 0.5f));
    }
    public void SetShoes(int index) {
        string url = "shoes/shoes_" + index + ".png";

        ResManager.Instance.LoadSpriteFromStreamingAsset(url, (sp) => {
            shoes_dress.sprite = sp;
            shoes.displayIndex = 1;
            shoes_dress.gameObject.SetActive(true);
        }
        , new Vector2(0.5f, 0.5f));
    }
    public void SetFlower(int index) {
        string url = "flower/flowers_" + index + ".png";

        ResManager.Instance.LoadSpriteFromStreamingAsset(url, (sp) => {
            flower.sprite = sp;

            flower.gameObject.SetActive(true);
        }
        , new Vector2(0.5f, 0.5f));
    }
    /// <summary>
    /// Indexes 7 and 8 hide the rear veil layer and load nothing; any other index loads
    /// "veilB/veilB_&lt;index&gt;.png".
    /// </summary>
    public void SetVeilBack(int index) {

        if (index==7 || index==8) {
            veilBack.gameObject.SetActive(false);
            return;
        }
        string url = "veilB/veilB_" + index + ".png";

        ResManager.Instance.LoadSpriteFromStreamingAsset(url, (sp) => {
            veilBack.sprite = sp;
            veilBack.gameObject.SetActive(true);
        }
        , new Vector2(0.5f, 0.5f));
    }
}
