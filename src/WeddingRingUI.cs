/*
 * Controller for the ring-making level. Start resets its counters and keeps tool6 undraggable.
 * StartAnim plays the girl's intro line and then the boy's. StartGame slides the characters away
 * and pops the tools. Tools call the Set and Polish methods to swap the ring, stone and diamond
 * sprites, and report completion through CheckFinish. LevelFinish unlocks level 5, slides the desk
 * off, shows the finished ring in the box and loads the Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using Spine;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class WeddingRingUI : UIController {
    public SecondTools secondTool;
    public static int finishCount;
    public SpriteRenderer ring;
    public SpriteRenderer dirtyRing;
    public SpriteRenderer deskDiamond;
    public SpriteRenderer ringDiamond;
    public SpriteRenderer baseStone1;
    public SpriteRenderer baseStone2;
    public SpriteRenderer stone;
    public SpriteRenderer stone1;
    public SpriteRenderer stone2;
    public GameObject box;
    public GameObject desk;
    public GameObject tool6;
    public GameObject tool7;
    int diamondClickCount;
    int stoneClickCount;
    int ringClickCount;
    public Slider slider;
    public static WeddingRingUI _instance;
    /// <summary>
    /// The last desk stone chosen, used to pick the matching diamond sprite set.
    /// </summary>
    int stoneIndex;
    protected override void Start()
    {
        base.Start();
        _instance=this;
        finishCount=0;
        stoneIndex=0;
        // tool6 stays undraggable until FinishSelectStone runs after the OK button for tool5 is
        // pressed.
        tool6.GetComponent<UGUIDrag>().enabled=false;
        tool7.SetActive(false);
        // Invoke finds initTools by name after 0.1 seconds, so renaming that method stops the call
        // without a compile error.
        Invoke("initTools",0.1f);
        SetButtonState(false);
        SetDialogState(false);
        diamondClickCount=0;
        ringClickCount=0;
        stoneClickCount=0;
    }
    public override void StartAnim()
    {
        SetLevel5();
    }
    private void SetLevel5()
    {
        delay_time=0.9f;
        soundPath="Sound/LevelStory/Girl/1 - Diamond is just the crystalline form of the element carbon";
        // PlaySound reads the shared delay_time and soundPath after its wait, so they must be set
        // before it starts. PlayBoy overwrites them 2.5 seconds later for the boy's line.
        StartCoroutine(PlaySound(false));
        boy.state.SetAnimation(0,"lv5_standby",true);
        girl.state.SetAnimation(0,"lv5",false).Complete+=(TrackEntry x)=>
        {
            girl.state.SetAnimation(0,"lv5_stand_by",true);
        };
        StartCoroutine(PlayBoy());
    }
    private IEnumerator PlayBoy()
    {
        yield return new WaitForSeconds(2.5f);
        boy.state.SetAnimation(0,"lv5_speck",false).Complete+=(TrackEntry y)=>{
            boy.state.SetAnimation(0,"lv5_standby",true);
        };
        soundPath="Sound/LevelStory/Boy/1 - Nobody cares.";
        delay_time=1.4f;
        StartCoroutine(PlaySound(true));
    }
    /// <summary>
    /// With startGame true it shows the boy's line in a mirrored bubble and starts the game three
    /// seconds later. With false it shows the girl's line.
    /// </summary>
    private IEnumerator PlaySound(bool startGame)
    {
        yield return new WaitForSeconds(delay_time);
        SetDialogState(true);
        AudioManager.Instance.PlaySoundEffect(soundPath,1,0);
        if(startGame)
        {
            dialogBg.localScale=new Vector3(-1,1,1);
            text.text="Nobody cares.";
            yield return new WaitForSeconds(3f);
            StartGame();
        }
        else
        {
            text.text="Diamond is just the crystalline form of the element carbon.";
        }
    }
    public void ShowBoxAndHideDesk()
    {
        // The desk leaves to x 8 before the box enters at 0.95. ShowDeskAndHideBox does the
        // reverse, with the box at 7 and the desk at 1.25.
        desk.transform.DOLocalMoveX(8.0f,0.2f).OnComplete(()=>{
            box.transform.DOLocalMoveX(0.95f,0.5f);
        });
    }
    public void ShowDeskAndHideBox()
    {
        box.transform.DOLocalMoveX(7f,0.2f).OnComplete(()=>{
            desk.transform.DOLocalMoveX(1.25f,0.5f);
        });
    }
    public override void StartGame()
    {
        SetDialogState(false);
        // The third argument snaps the move to whole values.
        anim.transform.DOLocalMoveX(-10f,1f,true).
        OnComplete(()=>
        {
            SetButtonState(true);
            box.transform.DOLocalMoveX(0.95f,1f);
            toolsPlate.popTools();
            UIButton.ShowUIButton();
        });
    }
    public void SetRing(int index)
    {
        // The counter is checked before it is incremented, so the voice line plays on the 1st,
        // 4th, 7th and later such calls. Stones and diamonds work the same way.
        if(ringClickCount%3==0)
        {
            AudioManager.Instance.PlaySoundEffect("Sound/Lv5/2 - Yes, I like it!",1,0);
        }
        // Example: index 2 loads dirtyring/dirtyring_2.png and ring/ring_2.png.
        string dirtyRingPath="dirtyring/dirtyring_"+index+".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(dirtyRingPath,(Sprite sp)=>{
            dirtyRing.sprite=sp;
        });
        string ringPath="ring/ring_"+index+".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(ringPath,(Sprite sp)=>{
            ring.sprite=sp;
        });
        ringClickCount++;
    }
    public void SetDeskStone(int index)
    {
        if(stoneClickCount%3==0)
        {
            AudioManager.Instance.PlaySoundEffect("Sound/Lv5/3 - I like this color",1,0);
        }
        stoneIndex=index;
        string stonePath="stone/stone_"+index+".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(stonePath,(Sprite sp)=>{
            stone.sprite=sp;
        });
        string baseStone1Path="basestone1/basestone1_"+index+".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(baseStone1Path,(Sprite sp)=>{
            baseStone1.sprite=sp;
        });
        string baseStone2Path="basestone2/basestone2_"+index+".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(baseStone2Path,(Sprite sp)=>{
            baseStone2.sprite=sp;
        });
        string stone1Path="stone1/stone1_"+index+".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(stone1Path,(Sprite sp)=>{
            stone1.sprite=sp;
        });
        string stone2Path="stone2/stone2_"+index+".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(stone2Path,(Sprite sp)=>{
            stone2.sprite=sp;
        });
        stoneClickCount++;
    }
    public void SetDiamond(int index)
    {
        if(diamondClickCount%3==0)
        {
            AudioManager.Instance.PlaySoundEffect("Sound/Lv5/4 - choose a big shining diamond",1,0);
        }
        // Shows the unpolished stone again in case an earlier polish stage left stone1 or stone2
        // visible.
        ResetDiamond();
        // Example: stoneIndex 3 and index 2 give diamond/diamond3_2.png. The same sprite goes to
        // the desk and to the ring, and tool7 appears once it loads.
        string diamondPath="diamond/diamond"+stoneIndex+"_"+index+".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(diamondPath,(Sprite sp)=>{
            deskDiamond.sprite=sp;
            ringDiamond.sprite=sp;
            tool7.SetActive(true);
        });
        diamondClickCount++;
    }
    private void ResetDiamond()
    {
        stone.gameObject.SetActive(true);
        stone1.gameObject.SetActive(false);
        stone2.gameObject.SetActive(false);
    }
    public void FinishSelectStone()
    {
        tool6.GetComponent<UGUIDrag>().enabled=true;
    }
    public void ShowSecondPanel(string name)
    {
        // The main tools hide at once while the second panel's tools pop in, and HideSecondPanel
        // reverses this.
        toolsPlate.hideTools(0f);
        secondTool.ShowSecondTool(name);
        secondTool.popTools();
    }
    public void HideSecondPanel()
    {
        secondTool.hideTools(0f,false);
        toolsPlate.popTools();
    }
    public void ShowDesk()
    {
        box.transform.DOLocalMoveX(7f,1f).OnComplete(()=>{
            desk.transform.DOLocalMoveX(1.25f,1.8f);
        });
    }
    /// <summary>
    /// First of the polish stages that DiamondShapeTool calls at counts 40, 80 and 120. Stone
    /// becomes stone1 with baseStone1, then stone2 with baseStone2, then both are hidden along with
    /// tool7.
    /// </summary>
    public void PolishAnimation()
    {
        stone.gameObject.SetActive(false);
        stone1.gameObject.SetActive(true);
        baseStone1.gameObject.SetActive(true);
    }
    public void Polish1()
    {
        stone1.gameObject.SetActive(false);
        stone2.gameObject.SetActive(true);
        baseStone1.gameObject.SetActive(false);
        baseStone2.gameObject.SetActive(true);
    }
    public void Polish2()
    {
        stone2.gameObject.SetActive(false);
        baseStone2.gameObject.SetActive(false);
        tool7.SetActive(false);
    }
    public void CheckFinish(string name)
    {
        onToolDone(name);
    }
    protected override void LevelFinish()
    {
        // Sets SCENE_NAME to Map before LoadScene loads the Loading scene.
        Singleton<GameManager>.Instance.SetMaxLevel(5);
        LoadingManager.SCENE_NAME="Map";
        desk.transform.DOLocalMoveX(8f,1f).OnComplete(()=>{
            FinalShow();
        });
        toolsPlate.hideTools(0f);
    }

    private void FinalShow()
    {
        // The ring diamond becomes visible only here, as the box slides in to 0.46.
        ringDiamond.gameObject.SetActive(true);
        box.transform.DOLocalMoveX(0.46f,1f).OnComplete(()=>{
            showToolParticles(box.transform.position);
            StartCoroutine(LoadScene());
            toolsPlate.hideTools(0f);
        });
    }
    IEnumerator LoadScene()
    {
        // levelDone runs one second after the particles. Four seconds later HomeTOMap is cleared
        // and the Loading scene loads asynchronously.
        yield return new WaitForSeconds(1f);
        levelDone();
        yield return new WaitForSeconds(4f);
        Singleton<GameManager>.Instance.HomeTOMap=false;
        SceneManager.LoadSceneAsync("Loading");
    }
}
