/*
 * Runs the pedal-tapping exercise after the inherited tap-to-begin and go sequence. The click
 * handlers swap clickability between the two pedals, and each click makes the character run and
 * adds one heart unit. The first left click moves the finger hint to the right pedal, and the
 * first right click hides it. A full heart ends the level once, unsubscribes the pedals, records
 * Run or Bicycle completion, and loads Level1 after two seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TrainingRunUI : TrainningUI
{
    public enum ExerciseType
    {
        Run,
        Bicycle
    }

    public ExerciseType type;

    public Pedal pedalL;
    public Pedal pedalR;
    private FingerTool fingerTool;

    private bool isFirstShow;
    public RunCharacter role;
    public Image heartFilled;

    private float heartTotalCount;
    private float heartCount;
    private bool finishLevel;

    protected override void Start()
    {
        base.Start();
        if(type == ExerciseType.Bicycle)
        {
            levelname = "Level1_Bicycle";
        }
        else
        {
            levelname = "Level1_Run";
        }

        isFirstShow = true;
        finishLevel = false;
        heartCount = 0;
        // Thirty clicks fill the heart, since each click adds 1/30 to fillAmount.
        heartTotalCount = 30;
        heartFilled.fillAmount = 0;

        pedalL.gameObject.SetActive(false);
        pedalR.gameObject.SetActive(false);
    }

    protected override void ShowGame()
    {
        base.ShowGame();
        role.reset();
        role.runEnable = true;
        pedalL.gameObject.SetActive(true);
        pedalR.gameObject.SetActive(true);
        // Only the left pedal starts clickable. Each handler then makes the other pedal clickable
        // and its own not.
        pedalL.isCanClick = true;
        pedalL.ClickEvent += ClickPedalLeft;
        pedalR.ClickEvent += ClickPedalRight;
        CreateFingerTool(pedalL.transform.position + new Vector3(0.5f, -0.2f, 0f));
    }

    private void ClickPedalLeft()
    {
        pedalL.isCanClick = false;
        pedalR.isCanClick = true;
        // isFirstShow stays true until a right click, so a left click during that time shows the
        // hint on the right pedal.
        if (isFirstShow)
        {
            CreateFingerTool(pedalR.transform.position + new Vector3(0.5f, -0.2f, 0f));
        }

        role.Run();
        SetHeartValue();
    }

    private void ClickPedalRight()
    {
        pedalL.isCanClick = true;
        pedalR.isCanClick = false;
        if (isFirstShow && fingerTool != null)
        {
            fingerTool.gameObject.SetActive(false);
            isFirstShow = false;
        }

        role.Run();
        SetHeartValue();
    }

    private void SetHeartValue()
    {
        heartCount ++;
        heartFilled.fillAmount = heartCount / heartTotalCount;

        // finishLevel keeps levelDone to a single call even if more clicks arrive.
        if (heartFilled.fillAmount >= 1 && !finishLevel)
        {
            finishLevel = true;
            levelDone();
        }
    }

    private void CreateFingerTool(Vector3 pos)
    {
        // One finger hint is reused, reactivated rather than created again.
        if (fingerTool == null)
        {
            fingerTool = FingerTool.Create();
        }
        else
        {
            fingerTool.gameObject.SetActive(true);
        }

        fingerTool.ShowScale(pos, Vector3.one, Vector3.one * 1.2f, 0.5f, -1);
    }

    public override void levelDone()
    {
        base.levelDone();
        role.stopRun();

        pedalL.ClickEvent -= ClickPedalLeft;
        pedalR.ClickEvent -= ClickPedalRight;

        AudioManager.Instance.PlaySoundEffect("Sound/Training/hannah16");

        if (type == ExerciseType.Run)
        {
            ExerciseUI.FinishRun();
        }
        else
        {
            ExerciseUI.FinishBicycle();
        }
        // Also stops the voice clip by path, alongside the GUID-based stop in role.stopRun.
        AudioManager.Instance.StopMusicByPath("Sound/Training/hannah13");
        StartCoroutine(BackToLevel1());
    }

    private IEnumerator BackToLevel1()
    {
        yield return new WaitForSeconds(2f);

        SceneManager.LoadSceneAsync("Level1");
    }
}
