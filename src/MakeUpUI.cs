/*
 * Drives the makeup level: a voiced Spine intro, then the makeup game. The intro's second
 * PlaySound calls StartGame, which slides the characters in and, once the effect arrives,
 * subscribes particle handlers to each brush. MakeUp applies a second-panel choice for the current
 * type through role. Each OK button closes the panel, checks its brush and reports its tool name
 * to onToolDone, while ContourTool shows and fills the slider.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using System.Collections;

public class MakeUpUI : UIController {
   
    public UIEffect characterEffect;
    public SecondTools secondTool;
    public Slider slider;
    public MakeUpNPC role;
    public PaintType type;

    public Button eyelineOk;
    public Button eyelashOk;
    public Button blushOk;
    public Button eyeShadowOk;
    public Button lipstickOk;

    public BrushTool tool3;
    public BrushTool tool4;
    public BrushTool tool5;

    /// <summary>
    /// Set when the girl's intro animation completes; PlaySound uses it to choose between her line
    /// and the boy's.
    /// </summary>
    private bool girlEnd;
    public BrushTool eyeShadow;
    public BrushTool lipStick;

    public static MakeUpUI _instance;

    /// <summary>
    /// Choice counters that pace the praise sounds in MakeUp.
    /// </summary>
    private int blushCount=0;
    private int eyelineCount = 0;
    private int eyelashCount = 0;

    protected override void Start() {
        base.Start();
        blushCount = 0;
        eyelashCount = 0;
        eyelashCount = 0;
        girlEnd = false;
        _instance = this;

        Invoke("initTools", 0.1f);

        // Each OK button reports a fixed tool name: tool3 for eyeline, tool4 for eyelash, tool5
        // for blush, tool2 for eye shadow and tool6 for lipstick.
        eyelineOk.onClick.AddListener(() => {
            HideSecondPanel();
            tool3.CheckFinish();
            CheckFinish("tool3");
        });
        eyelashOk.onClick.AddListener(() => {
            HideSecondPanel();
            tool4.CheckFinish();
            CheckFinish("tool4");
        });
        blushOk.onClick.AddListener(() => {
            HideSecondPanel();
            tool5.CheckFinish();
            CheckFinish("tool5");
        });
        eyeShadowOk.onClick.AddListener(() => {
            HideSecondPanel();
            eyeShadow.CheckFinish();
            CheckFinish("tool2");
        });
        lipstickOk.onClick.AddListener(() => {
            HideSecondPanel();
            lipStick.CheckFinish();
            CheckFinish("tool6");
        });
        SetButtonState(false);
        SetDialogState(false);
    }
    public override void StartAnim() {
        SetLevel3();
    }
    private void SetLevel3() {
        delay_time = 0.8f;
        soundPath = "Sound/LevelStory/Girl/1 - Eh… Is it eyeshadow";
        StartCoroutine(PlaySound(false));
        boy.state.SetAnimation(0, "lv3_standby",true);
        // The Complete handler sets girlEnd before starting the second PlaySound, so that run
        // shows the boy's line.
        girl.state.SetAnimation(0, "lv3", false).Complete+=(x) => {
            girlEnd = true;
            girl.state.SetAnimation(0, "lv3_stand_by", true);
            boy.state.SetAnimation(0, "lv3_speck", false).Complete+=(y) => { boy.state.SetAnimation(0, "lv3_standby", true); };
            soundPath = "Sound/LevelStory/Boy/1 - Boo… It’s a bronzer…";
            delay_time = 1.4f;
            StartCoroutine(PlaySound(true));
        };
    }
    /// <summary>
    /// delay_time is read when the coroutine starts and soundPath after the wait, and both branches
    /// flip the bubble horizontally. The dialog stays for 4 seconds, then only the second run
    /// starts the game.
    /// </summary>
    IEnumerator PlaySound(bool startGame) {
        yield return new WaitForSeconds(delay_time);
        SetDialogState(true);
        if (girlEnd) {
            dialogBg.localScale = new Vector3(-1, 1, 1);
            text.text = "Boo… It’s a bronzer…";
        }
        else {
            dialogBg.localScale = new Vector3(-1, 1, 1);
            text.text = "Eh... Is it eyeshadow?";
        }
        AudioManager.Instance.PlaySoundEffect(soundPath, 1, 0);
        yield return new WaitForSeconds(4f);
        if (startGame) {
            StartGame();
        }
    }
    public override void StartGame() {
        SetDialogState(false);
        // Tools and buttons appear after the intro characters leave. Particle handlers are
        // subscribed only once characterEffect reaches x -0.5.
        anim.transform.DOLocalMoveX(-10f, 1f).OnComplete(() => {
            SetButtonState(true);
            toolsPlate.popTools();
            UIButton.ShowUIButton();
            characterEffect.show();
            role.transform.DOLocalMoveX(0.77f, 1f);
            characterEffect.gameObject.transform.DOLocalMoveX(-0.5f, 1f).OnComplete(() => {
                initTool();
            });
        });

    }
    /// <summary>
    /// Captures a point one unit right of characterEffect's current position, and every handler
    /// spawns particles there even if the effect moves later.
    /// </summary>
    private void initTool() {
        Vector3 centerPos = characterEffect.transform.position;
        Vector3 offsetCenter = new Vector3(centerPos.x + 1, centerPos.y, centerPos.z);

        BaseTool mainTool = getTool("tool");
        mainTool.OnFinished += (BaseTool tool) => { showToolParticles(offsetCenter); };

        tool3.OnFinished += (BaseTool tool) => { showToolParticles(offsetCenter); };
        tool4.OnFinished += (BaseTool tool) => { showToolParticles(offsetCenter); };
        tool5.OnFinished += (BaseTool tool) => { showToolParticles(offsetCenter); };
        eyeShadow.OnFinished += (BaseTool tool) => { showToolParticles(offsetCenter); };
        lipStick.OnFinished += (BaseTool tool) => { showToolParticles(offsetCenter); };
    }
   
    /// <summary>
    /// Applies choice index for the current type. Its counter makes the first, fourth, seventh
    /// choice and so on play a sound. The matching OK button then grows to full scale over one
    /// second, and role loads the texture. Types other than Blusher, Eyelash and Eyeline do nothing
    /// here.
    /// </summary>
    public void MakeUp(int index) {
        switch (type) {
            case PaintType.Blusher:
                if (blushCount % 3 == 0) {
                    AudioManager.Instance.PlaySoundEffect("Sound/Common/Nice", 1, 0);
                }
                blushCount++;
                blushOk.transform.DOScale(1, 1);
                role.SetBlush(index);
                break;
            case PaintType.Eyelash:
                if (eyelashCount % 3 == 0) {
                    AudioManager.Instance.PlaySoundEffect("Sound/Lv3/3 - I like it", 1, 0);
                }
                eyelashCount++;
                eyelashOk.transform.DOScale(1, 1);
                role.SetEyeLash(index);
                break;
            case PaintType.Eyeline:
                if (eyelineCount % 3 == 0) {
                    AudioManager.Instance.PlaySoundEffect("Sound/Common/amazing", 1, 0);
                }
                eyelineCount++;
                eyelineOk.transform.DOScale(1, 1);
                role.SetEyeLine(index);
                break;
        }
    }
    /// <summary>
    /// Swaps the main tool plate for the second panel filled for name; HideSecondPanel reverses it.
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
    public void CheckFinish(String name) {
        onToolDone(name);
    }
    protected override void LevelFinish() {
        LoadingManager.SCENE_NAME = "Map";
        Singleton<GameManager>.Instance.SetMaxLevel(3);
        StartCoroutine(LoadScene());
    }
    public override void levelDone() {
        base.levelDone();
    }
    /// <summary>
    /// Waits 1 second, runs levelDone, waits 3 more seconds, clears HomeTOMap and loads the Loading
    /// scene; LevelFinish set SCENE_NAME to Map.
    /// </summary>
    IEnumerator LoadScene() {
        yield return new WaitForSeconds(1f);
        levelDone();
        yield return new WaitForSeconds(3f);
        Singleton<GameManager>.Instance.HomeTOMap = false;
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Loading");
    }
}
