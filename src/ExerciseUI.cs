/*
 * Runs level one. Static flags outlive scene loads and record which tasks are done: outfit, run,
 * bicycle, oil, sweat and juice. Tools and the run and bicycle scenes set these flags through the
 * Finish methods. Start either plays the intro dialog or, when run or bicycle is already done,
 * goes straight to StartGame. Init then applies the finished flags to the tools and checks each
 * done task off through onToolDone. When every flag is set, it loads the Map scene through the
 * Loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using Spine.Unity;
using DG.Tweening;

public class ExerciseUI : UIController {

    public Button runBtn;
    public Button bicycleBtn;
    public GameObject runDone;
    public GameObject bicycleDone;
    public ClothsTool clothsTool;
    public GameObject sweat;
    public BaseTool juicer;
    public SlimmingOilTool oil;

    public GameObject left1;
    public GameObject left2;
    public GameObject right1;
    public GameObject right2;
    public GameObject belly;

    /// <summary>
    /// These flags are static so they keep their values when the run and bicycle scenes are loaded
    /// and this scene is loaded again.
    /// </summary>
    public static bool M_WEAR_SPORT = false;
    static bool M_RUN_FINISHED = false;
    static bool M_BICYCLE_FINISHED = false;
    static bool M_OIL_FINISHED = false;
    static bool M_SWEAT_FINISHED = false;
    static bool M_JUICE_FINISHED = false;

    /// <summary>
    /// Assigned in Start; ClothsTool and JuicerTool reach this scene's controller through it.
    /// </summary>
    public static ExerciseUI _instance = null;

    public static void FinishWear() {
        M_WEAR_SPORT = true;
    }
    public static void FinishRun() {
        M_RUN_FINISHED = true;
    }
    public static void FinishBicycle() {
        M_BICYCLE_FINISHED = true;
    }
    public static void FinishOil()
    {
        M_OIL_FINISHED = true;
    }

    public static void FinishSweat()
    {
        M_SWEAT_FINISHED = true;
    }

    public static void FinishJuice()
    {
        M_JUICE_FINISHED = true;
    }

    /// <summary>
    /// Clears all six flags, so the next Start plays the intro again.
    /// </summary>
    public static void Reset() {
        M_JUICE_FINISHED = false;
        M_WEAR_SPORT = false;
        M_RUN_FINISHED = false;
        M_BICYCLE_FINISHED = false;
        M_OIL_FINISHED = false;
        M_SWEAT_FINISHED = false;
    }

    protected override void Start()
    {
		base.Start ();
        _instance = this;
        levelname = "Level1";
		clothsTool.gameObject.SetActive (false);
        toolsPlate.hideImediately();
        // The scene change waits for the tool plate to finish hiding: GotoRunScene is hooked to
        // OnHideTools before hideTools is called.
        runBtn.onClick.AddListener(() => {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
            toolsPlate.OnHideTools += GotoRunScene;
            toolsPlate.hideTools();
        });

        bicycleBtn.onClick.AddListener(() => {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
            toolsPlate.OnHideTools += GotoBicycleScene;
            toolsPlate.hideTools();
        });
		// Coming back from run or bicycle skips the intro dialog; the character is placed at x =
		// -10 first.
		if (M_BICYCLE_FINISHED || M_RUN_FINISHED) {
            StartGame();
            anim.transform.position = new Vector3(-10, 0, 0);
        } else {
            SetLevel1 ();
			SetButtonState (false);
		}
    }

	void StartGame()
	{
        SetDialogState(false);
        // Once the character has slid away, the outfit tool is shown. Init runs 0.01 s later so
        // the newly active clothsTool has run its Start, which init relies on.
        anim.transform.DOLocalMoveX(-10, 1, true).OnComplete(delegate
        {
            clothsTool.gameObject.SetActive(true);
            anim.SetActive(false);
            Invoke("Init", 0.01f);
        });
			SetButtonState (true);
	}
    

    public void GotoRunScene()
    {
        SceneManager.LoadSceneAsync("Level1_Run");
    }

    void GotoBicycleScene()
    {
        SceneManager.LoadSceneAsync("Level1_Bicycle");
    }

    void Init()
    {
        runDone.SetActive(M_RUN_FINISHED);
        bicycleDone.SetActive(M_BICYCLE_FINISHED);
        clothsTool.init(M_WEAR_SPORT);

        // Each finished tool is locked in its done state so it cannot be dragged again.
        if (M_JUICE_FINISHED)
        {
            juicer.finishTool();
            juicer.SetDragEnable(false);
            juicer.SetTouchEnable(false);
            juicer.GetComponent<UGUIDrag>().enabled = false;
            CheckFinish("juicer");
        }

        if (M_OIL_FINISHED)
        {
            // The oil tool is finished without particles when its state is restored.
            oil.finishParticles = BaseTool.FinishParticles.None;
            oil.finishTool();
            oil.SetDragEnable(false);
            oil.SetTouchEnable(false);
            oil.GetComponent<UGUIDrag>().enabled = false;
            CheckFinish("oil");
        }

        // The sweat appears only after both exercises are done and before the towel has been used.
        if (M_BICYCLE_FINISHED && M_RUN_FINISHED && !M_SWEAT_FINISHED)
        {
            sweat.SetActive(true);
        }

        if (M_BICYCLE_FINISHED)
        {
            CheckFinish("bicycle");
            // Disabling the button component stops it from reacting to clicks, so a finished
            // exercise cannot be entered again.
            bicycleBtn.enabled = false;
        }

        if (M_RUN_FINISHED)
        {
            CheckFinish("run");
            runBtn.enabled = false;
        }

        // Fat pieces are hidden only when run, bicycle and oil are all done.
        if (M_RUN_FINISHED && M_BICYCLE_FINISHED && M_OIL_FINISHED)
        {
            HideFat();
        }

        // Needs every flag, including M_SWEAT_FINISHED, which the towel sets.
        if (M_BICYCLE_FINISHED && M_RUN_FINISHED && M_OIL_FINISHED && M_JUICE_FINISHED && M_WEAR_SPORT && M_SWEAT_FINISHED)
        {
            // LoadingManager reads SCENE_NAME to choose the scene it opens after loading.
            LoadingManager.SCENE_NAME = "Map";
            LoadingManager.delay = 1;
            SceneManager.LoadSceneAsync("Loading");
        }
    }

    public void HideFat()
    {
        left1.SetActive(false);
        left2.SetActive(false);
        right1.SetActive(false);
        right2.SetActive(false);
        belly.SetActive(false);
    }

    void SetLevel1()
	{
        boy.state.SetAnimation(0, "lv1_standby", true);
        // The girl plays "lv1" once, then switches to the looping stand-by animation when that
        // track completes.
        girl.state.SetAnimation(0, "lv1", false).Complete += delegate (Spine.TrackEntry obj) {
			girl.state.SetAnimation(0, "lv1_stand_by", true);
		};
		// PlaySound waits this long before showing the dialog.
		delay_time = 1.35f;
        soundPath = "Sound/LevelStory/Girl/1 - Oh no, please! I don't wanna go to the gym";
        StartCoroutine (PlaySound ());
    }

    IEnumerator PlaySound()
    {
        yield return new WaitForSeconds(delay_time);
        SetDialogState(true);
        text.text = "Oh no, please! I don't wanna go to the gym!";
        AudioManager.Instance.PlaySoundEffect(soundPath, 1, 0);
        // The dialog stays up for 5 s before the game starts.
        yield return new WaitForSeconds(5f);
        StartGame();
    }

    void Run()
    {
        SceneManager.LoadSceneAsync("Level1_Run");
    }

    public void ShowToolPlate()
    {
        toolsPlate.popTools();
    }

	public void CheckFinish(string name) {
		onToolDone(name);
	}

	protected override void LevelFinish() {
	
		// Saves level 1 as reached. levelDone runs after 1 s, and the Loading scene (set to open
		// Map) loads 4 s after that.
		Singleton<GameManager>.Instance.SetMaxLevel(1);
		LoadingManager.SCENE_NAME = "Map";
        StartCoroutine(LoadScene());
    }

	IEnumerator LoadScene()
	{
        yield return new WaitForSeconds(1);
        levelDone();
        yield return new WaitForSeconds(4);
        Singleton<GameManager>.Instance.HomeTOMap = false;
        SceneManager.LoadSceneAsync("Loading");
    }
}
