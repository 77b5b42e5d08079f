/*
 * Drives the dress-up level: a Spine-animated, voiced story intro followed by the dressing game.
 * DressTool writes a category into cur_type, and the second panel's choices call ChangeDress to
 * store the pick on GameManager and restyle role. FinishManager's OK button closes the panel and
 * reports the tool done. LevelFinish then unlocks the next map level and loads the Loading scene.
 */
using UnityEngine;
using DG.Tweening;

using System.Collections;

public class DressUpUI : UIController {
    
    public SecondTools secondTool;
    public DressType cur_type;
  


    public DressUpNPC role;
    /// <summary>
    /// Assigned in Start; the tools reach this controller through it, so they work only after this
    /// Start has run.
    /// </summary>
    public static DressUpUI _instance;
    /// <summary>
    /// Per-category choice counters that pace the praise sounds in ChangeDress; Start resets them.
    /// </summary>
    private int hairClickCount=0;
    private int weddingDressCount=0;
    private int shoesClickCount=0;
    private int necklaceClickCount=0;
    protected override void Start() {
        base.Start();
        _instance = this;
        
        levelname = "Level4_DressUp";
        // Runs the base class's initTools by name a tenth of a second later, not right away.
        Invoke("initTools", 0.1f);
        SetButtonState(false);
        SetDialogState(false);
        hairClickCount = 0;
        weddingDressCount = 0;
        shoesClickCount = 0;
        necklaceClickCount = 0;
    }
    public override void StartAnim() {
        SetLevel4();
    }
    /// <summary>
    /// The girl's intro plays once. Its Complete handler loops her idle, plays the boy's line and
    /// starts the second PlaySound, which goes on to StartGame.
    /// </summary>
    private void SetLevel4() {
        delay_time = 0.9f;
        soundPath = "Sound/LevelStory/Girl/1 - I cannot breathe! Help!!";
        StartCoroutine(PlaySound(false));
        boy.state.SetAnimation(0, "lv4_standby", true);
        girl.state.SetAnimation(0, "lv4", false).Complete += (x) => {
            girl.state.SetAnimation(0, "lv4_stand_by", true);
            boy.state.SetAnimation(0, "lv4_speck", false).Complete += (y) => { boy.state.SetAnimation(0, "lv4_standby", true); };
            soundPath = "Sound/LevelStory/Boy/1 - Oh my gosh!! You are so beautiful! I am crying now!";
            delay_time = 1.4f;
            StartCoroutine(PlaySound(true));
        };
    }
    /// <summary>
    /// Callers set delay_time and soundPath first: the wait is built from delay_time at once, while
    /// soundPath is read only after it. The closing line flips the bubble horizontally, stays for 6
    /// seconds, then starts the game.
    /// </summary>
    IEnumerator PlaySound(bool startGame) {
        yield return new WaitForSeconds(delay_time);
        SetDialogState(true);
        AudioManager.Instance.PlaySoundEffect(soundPath, 1, 0);
        if (startGame) {
            dialogBg.localScale = new Vector3(-1, 1, 1);
            text.text = "Oh my gosh!! You are so beautiful! I am crying now!";
            yield return new WaitForSeconds(6f);
            StartGame();
        }
        else {
            text.text = "I cannot breathe! Help!!";
        }
    }
    public override void StartGame() {
        SetDialogState(false);
        // The intro characters slide off to x -10 over one second. Only then does role appear,
        // play animation2 and slide to 1.15, and the tool plate opens.
        anim.transform.DOLocalMoveX(-10f, 1f).OnComplete(() => {
            role.gameObject.SetActive(true);
            role.gameObject.GetComponent<Animator>().Play("animation2");
            role.gameObject.transform.DOLocalMoveX(1.15f, 1f);
            toolsPlate.popTools();
            SetButtonState(true);
            UIButton.ShowUIButton();
        });

    }
    public void ChangeDress(int index) {
        Debug.Log("DressType "+cur_type);
        switch (cur_type) {
            case DressType.Flower:
                Singleton<GameManager>.Instance.flowerIndex = index;
                role.SetFlower(index);
                break;
            case DressType.Hair:
                Singleton<GameManager>.Instance.hairIndex = index;
                // At counter 0 the first line plays, at 3, 6, 9 and so on the praise plays, and at
                // 1, 2, 4 and 5 nothing plays.
                if (hairClickCount == 0) {
                    AudioManager.Instance.PlaySoundEffect("Sound/Lv4/2 - No,no,no.!", 1, 0);
                }else if (hairClickCount % 3 == 0) {
                    AudioManager.Instance.PlaySoundEffect("Sound/Common/Nice", 1, 0);
                }
                hairClickCount++;
                
                
                role.SetHair(index);
               
                break;
            case DressType.Necklace:
                Singleton<GameManager>.Instance.necklaceIndex = index;
                // The counter starts at 0, so the first, fourth, seventh choice and so on play the
                // sound.
                if (necklaceClickCount % 3 == 0) {
                    AudioManager.Instance.PlaySoundEffect("Sound/Lv4/6 - sparkling", 1, 0);
                }
                necklaceClickCount++;
                role.SetNecklace(index);
                break;
            case DressType.Shoes:
                Singleton<GameManager>.Instance.shoesIndex = index;
                if (shoesClickCount % 3 == 0) {
                    AudioManager.Instance.PlaySoundEffect("Sound/Common/perfect", 1, 0);
                }
                shoesClickCount++;
                role.SetShoes(index);
                break;
            case DressType.Veil:
                Singleton<GameManager>.Instance.veilIndex = index;
                role.SetVeil(index);
                role.SetVeilBack(index);
                break;
            case DressType.WeddingDress:
                if (weddingDressCount % 3 == 0) {
                    AudioManager.Instance.PlaySoundEffect("Sound/Lv4/3 - beautiful", 1, 0);
                }
                weddingDressCount++;
                Singleton<GameManager>.Instance.weddingDressIndex = index;
                role.SetWeddingDress(index);
                break;
        }
    }
    /// <summary>
    /// Swaps the main tool plate for the second panel filled for name.
    /// </summary>
    public void ShowSecondPanel(string name) {
        toolsPlate.hideTools(0);
        secondTool.ShowSecondTool(name);
        secondTool.popTools();
    }
    public void HideSecondPanel() {
        secondTool.hideTools(0, false);
        toolsPlate.popTools();
    }
    public void CheckFinish(string name) {
        onToolDone(name);
    }
    protected override void LevelFinish() {
        Singleton<GameManager>.Instance.SetMaxLevel(4);
        LoadingManager.SCENE_NAME = "Map";
        StartCoroutine(LoadScene());
    }
    /// <summary>
    /// Waits 1 second, runs levelDone, waits 4 more seconds, then loads the Loading scene;
    /// LevelFinish set SCENE_NAME to Map beforehand.
    /// </summary>
    IEnumerator LoadScene() {
        yield return new WaitForSeconds(1f);
        levelDone();
        yield return new WaitForSeconds(4f);
        Singleton<GameManager>.Instance.HomeTOMap = false;
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Loading");
    }
}
