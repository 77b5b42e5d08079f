/*
 * Dresses the bride on the ending screen from the choices stored in GameManager. Start first
 * resets every Bones2D slot to display index 0 and hides every overlay sprite except the dress.
 * SetDress then loads each chosen item's PNG from StreamingAssets. Inside each load callback it
 * switches the item's slot to index 1 and shows its renderer. An index of 0 means nothing was
 * chosen and leaves that item in its reset state. Reset has to run first so it cannot undo a load
 * that has already been applied.
 */
using Bones2D;
using UnityEngine;

public class EndingDress : MonoBehaviour
{
    public Slot eyeSlot1;
    public Slot veilfSlot;
    public Slot veilbSlot;
    public Slot flowerSlot;
    public Slot hairSlot;
    public Slot weddingDressSlot;
    public Slot shoesSlot;
    public Slot necklaceSlot;
    public SpriteRenderer eyeShadow;
    public SpriteRenderer bluser;
    public SpriteRenderer eyeline;
    public SpriteRenderer eyelash;
    public SpriteRenderer flower;
    public SpriteRenderer necklace;
    public SpriteRenderer weddingDress;
    public SpriteRenderer shoes;
    public SpriteRenderer veil;
    public SpriteRenderer hair;
    public SpriteRenderer veilBack;
    // Use this for initialization
    void Start()
    {
      
        Reset();
        SetDress();
    }
  
    /// <summary>
    /// Index 0 on each slot and inactive renderers form the baseline that SetDress builds on. The
    /// wedding dress stays visible so a default dress shows when none was chosen.
    /// </summary>
    void Reset()
    {
        eyeSlot1.displayIndex=0;
        flowerSlot.displayIndex=0;
        hairSlot.displayIndex=0;
        veilfSlot.displayIndex=0;
        veilbSlot.displayIndex=0;
        necklaceSlot.displayIndex=0;
        shoesSlot.displayIndex=0;
        weddingDressSlot.displayIndex=0;
        weddingDress.gameObject.SetActive(true);
        shoes.gameObject.SetActive(false);
        necklace.gameObject.SetActive(false);
        eyeShadow.gameObject.SetActive(false);
        eyelash.gameObject.SetActive(false);
        eyeline.gameObject.SetActive(false);
        bluser.gameObject.SetActive(false);
        flower.gameObject.SetActive(false);
        hair.gameObject.SetActive(false);
        veil.gameObject.SetActive(false);
        veilBack.gameObject.SetActive(false);
    }
    /// <summary>
    /// Each item follows one pattern: read its index, build the path folder/prefix_index.png, load
    /// it, then set the slot and sprite in the callback.
    /// </summary>
    void SetDress()
    {
        var index=0;
        var path=string.Empty;
        // Example: blusherIndex 3 loads blusher/blusher_3.png. The blusher has no slot, so only
        // its renderer is shown.
        index=Singleton<GameManager>.Instance.blusherIndex;
        if(index!=0)
        {
            path="blusher/blusher_" + index + ".png";
            ResManager.Instance.LoadSpriteFromStreamingAsset(path,(Sprite sp)=>{
                bluser.gameObject.SetActive(true);
                bluser.sprite=sp;
            },new Vector2(0.5f,0.5f));
        }
        index=Singleton<GameManager>.Instance.flowerIndex;
        if(index!=0)
        {
            // Flowers load from the endingflower folder.
            path="endingflower/endingflower_" + index + ".png";
            ResManager.Instance.LoadSpriteFromStreamingAsset(path,(Sprite sp)=>{
                flowerSlot.displayIndex=1;
                flower.sprite=sp;
                flower.gameObject.SetActive(true);
            },new Vector2(0.5f,0.5f));
        }
        index=Singleton<GameManager>.Instance.hairIndex;
        if(index!=0)
        {
            path="hair/hair_" + index + ".png";
            ResManager.Instance.LoadSpriteFromStreamingAsset(path,(Sprite sp)=>{
                hairSlot.displayIndex=1;
                hair.gameObject.SetActive(true);
                hair.sprite=sp;
            },new Vector2(0.5f,0.5f));
        }
        index=Singleton<GameManager>.Instance.veilIndex;
        if(index!=0)
        {
            // The front veil comes from veilA. The back veil is loaded from veilB at the end,
            // using the same veilIndex.
            path="veil/veilA_" + index + ".png";
            ResManager.Instance.LoadSpriteFromStreamingAsset(path,(Sprite sp)=>{
                veilfSlot.displayIndex=1;
                veil.sprite=sp;
                veil.gameObject.SetActive(true);
            },new Vector2(0.5f,0.5f));
        }
        index=Singleton<GameManager>.Instance.necklaceIndex;
        if(index!=0)
        {
            path="necklace/necklace_" + index + ".png";
            ResManager.Instance.LoadSpriteFromStreamingAsset(path,(Sprite sp)=>{
                necklaceSlot.displayIndex=1;
                necklace.sprite=sp;
                necklace.gameObject.SetActive(true);
            },new Vector2(0.5f,0.5f));
        }
        index=Singleton<GameManager>.Instance.shoesIndex;
        // Shoes have no zero check, so shoesIndex 0 requests shoes/shoes_0.png.
        path="shoes/shoes_" + index + ".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(path,(Sprite sp)=>{
            shoesSlot.displayIndex=1;
            shoes.sprite=sp;
            shoes.gameObject.SetActive(true);
        },new Vector2(0.5f,0.5f));
        index=Singleton<GameManager>.Instance.weddingDressIndex;
        if(index!=0)
        {
            path="weddingdress/weddingdress_" + index + ".png";
            ResManager.Instance.LoadSpriteFromStreamingAsset(path,(Sprite sp)=>{
                weddingDressSlot.displayIndex=1;
                weddingDress.gameObject.SetActive(true);
                weddingDress.sprite=sp;
            },new Vector2(0.5f,0.5f));
        }
        // veilIndex is read again because the shoes and dress steps overwrote index.
        index=Singleton<GameManager>.Instance.veilIndex;
        // Veil 7 and 8 show no back veil; the early return has to stay the last step.
        if(index==7 || index==8)
        {
            veilBack.gameObject.SetActive(false);
            return;
        }
        if(index!=0)
        {
            // Example: veilIndex 2 loads veilB/veilB_2.png, switches veilbSlot to index 1 and
            // shows the back renderer.
            path="veilB/veilB_" + index + ".png";
            ResManager.Instance.LoadSpriteFromStreamingAsset(path,(Sprite sp)=>{
                veilbSlot.displayIndex=1;
                veilBack.sprite=sp;
                veilBack.gameObject.SetActive(true);
            },new Vector2(0.5f,0.5f));
        }
    }
}
