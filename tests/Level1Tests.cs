/*
 * Level 1 is built from code and played by simulated touches. Register maps Level1, Level1_Run and
 * Level1_Bicycle to BuildHub and BuildTraining, and maps the juicer window and finger prefabs to
 * factories, so every test calls it before any load. The tests then load a scene, advance time
 * with Frames, drag or tap through TouchScreen, and assert on Log and on the static fields the
 * builders set. Each build overwrites those fields, so after a training scene hands back to the
 * hub they refer to the new hub. ExerciseUI's Finish and Reset calls set progress before a load.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Level 1: the exercise hub (clothes, juicer window, oil, towel) and its run and bicycle scenes.
/// </summary>
public class Level1Tests : GameTest
{
    /// <summary>
    /// Replaced each time Level1 is built again.
    /// </summary>
    static ExerciseUI Hub;
    static TrainingRunUI Training;
    /// <summary>
    /// Girl is one spot at the origin that the clothes are dropped on; Fat holds the five spots the
    /// oil is rubbed over.
    /// </summary>
    static Transform Girl, Fat;
    static SpriteRubFadeTool Towel;

    static void Register()
    {
        MapScenes.Register();
        MapScenes.FirstEnter(false);
        SceneManager.Register("Level1", BuildHub);
        SceneManager.Register("Level1_Run", () => BuildTraining(TrainingRunUI.ExerciseType.Run));
        SceneManager.Register("Level1_Bicycle", () => BuildTraining(TrainingRunUI.ExerciseType.Bicycle));
        Scenes.Prefab("Particle/particles_finishlevel");
        Scenes.Prefab("Particle/1toolstar");
        Resources.Register("Prefab/FingerTips", () => new GameObject("FingerTips").AddComponent<FingerTool>().gameObject);
        Resources.Register("Prefab/Window/Juicer", BuildJuicer);
    }

    // Named colliders at the given x, y pairs, under one group.
    static Transform Spots(Transform parent, string name, params float[] xy)
    {
        Transform group = new GameObject(name).transform;
        group.SetParent(parent, false);
        // xy holds x, y pairs and must have an even length; pair i becomes child name + i/2, so
        // Fat's ten values give fat0 to fat4.
        for (int i = 0; i < xy.Length; i += 2)
        {
            GameObject spot = new GameObject(name + i / 2);
            spot.transform.SetParent(group, false);
            spot.transform.position = new Vector3(xy[i], xy[i + 1], 0);
            spot.AddComponent<SpriteRenderer>();
            spot.AddComponent<Collider2D>();
        }
        return group;
    }

    /// <summary>
    /// Adds a T under parent, aimed at the spots in targets; a tool that is a RubTool also gets a
    /// rub count of 3.
    /// </summary>
    static T Tool<T>(Transform parent, Transform targets) where T : CollisionTriggerTool
    {
        T tool = SceneBuilder.Add<T>(parent);
        tool.collidersContainer = targets;
        if (tool is RubTool rub)
        {
            rub.rubCount = 3;
        }
        return tool;
    }

    static void BuildHub()
    {
        Transform canvas = SceneBuilder.Roots().transform;
        Hub = new GameObject("ExerciseUI").AddComponent<ExerciseUI>();
        Hub.transform.SetParent(canvas, false);
        Hub.toolsPlate = SceneBuilder.Add<ToolsPlate>(canvas);
        Transform plate = Hub.toolsPlate.transform;
        Girl = Spots(canvas, "girl", 0, 0);
        Fat = Spots(canvas, "fat", -1, 1, 1, 1, -1, -1, 1, -1, 0, -2);
        Hub.clothsTool = Tool<ClothsTool>(canvas, Girl);
        Hub.clothsTool.sportGirl = new GameObject("sportGirl");
        Hub.clothsTool.sportGirl.SetActive(false);
        JuicerTool juicer = Tool<JuicerTool>(plate, Spots(canvas, "juiceCheck", 0, 3));
        // The juice image hangs under its own drink object, which starts hidden.
        juicer.juice = SceneBuilder.Add<Image>(new GameObject("drink").transform);
        juicer.juice.transform.parent.gameObject.SetActive(false);
        Hub.juicer = juicer;
        Hub.oil = Tool<SlimmingOilTool>(plate, Fat);
        Hub.sweat = Spots(canvas, "sweat", -1, 3, 1, 3).gameObject;
        Hub.sweat.SetActive(false);
        Towel = Tool<SpriteRubFadeTool>(plate, Hub.sweat.transform);
        Hub.m_toolsTotalCount = 5;
        SceneBuilder.Fill(Hub);
    }

    /// <summary>
    /// Six Vegetabel tools are aimed at the single mouth spot, and index i matches the i-th
    /// vegetable and piece sprite; only the first three rounds add a selectImage and a Contents
    /// slot. Tests find a vegetable by calling GetChild with a sprite's index, which holds because
    /// the vegetables join vegetableGroup in index order.
    /// </summary>
    static GameObject BuildJuicer()
    {
        JuicerManager w = new GameObject("Juicer").AddComponent<JuicerManager>();
        Transform mouth = Spots(w.transform, "mouth", 0, 2);
        w.vegetableGroup = new GameObject("vegetables").transform;
        w.vegetableGroup.SetParent(w.transform, false);
        w.vegetableSprites = new List<Sprite>();
        w.pieceSprites = new List<Sprite>();
        w.selectImage = new List<Image>();
        w.Contents = new List<Image>();
        for (int i = 0; i < 6; i++)
        {
            w.vegetableSprites.Add(Resources.Load<Sprite>("veg" + i));
            w.pieceSprites.Add(Resources.Load<Sprite>("piece" + i));
            Tool<Vegetabel>(w.vegetableGroup, mouth).index = i;
            if (i < 3)
            {
                w.selectImage.Add(SceneBuilder.Add<Image>(w.transform));
                w.Contents.Add(SceneBuilder.Add<Image>(w.transform));
            }
        }
        // Hidden at first; it holds the blender, which is aimed at the glass spot at (3, -2).
        w.afterMixing = new GameObject("afterMixing");
        w.afterMixing.transform.SetParent(w.transform, false);
        w.afterMixing.SetActive(false);
        Tool<BlenderTool>(w.afterMixing.transform, Spots(w.transform, "glass", 3, -2));
        return SceneBuilder.Fill(w).gameObject;
    }

    // The pedals wake before the screen that hides them, as in the scene.
    static void BuildTraining(TrainingRunUI.ExerciseType type)
    {
        Transform canvas = SceneBuilder.Roots().transform;
        Pedal left = SceneBuilder.Add<Button>(canvas, "pedalL").gameObject.AddComponent<Pedal>();
        Pedal right = SceneBuilder.Add<Button>(canvas, "pedalR").gameObject.AddComponent<Pedal>();
        Training = new GameObject("TrainingRunUI").AddComponent<TrainingRunUI>();
        Training.transform.SetParent(canvas, false);
        Training.type = type;
        Training.pedalL = left;
        Training.pedalR = right;
        Training.role = new GameObject("role").AddComponent<SkeletonAnimation>().gameObject.AddComponent<RunCharacter>();
        Training.goStart = SceneBuilder.Add<GoStart>(canvas);
        Training.goStart.sprites = new[] { Resources.Load<Sprite>("3"), Resources.Load<Sprite>("2"), Resources.Load<Sprite>("1"), Resources.Load<Sprite>("Go") };
        Training.tapBegin = SceneBuilder.Add<TapBegin>(canvas);
        // Wired to TapBegin.OnClick so that a simulated tap on the prompt reaches it.
        Training.tapBegin.gameObject.AddComponent<Button>().onClick.AddListener(Training.tapBegin.OnClick);
        SceneBuilder.Fill(Training);
    }

    /// <summary>
    /// World positions of every spot under group, each repeated times in a row.
    /// GetComponentsInChildren also returns group itself, and the spot != group test gives it zero
    /// rounds. Over(4, Fat) is twenty points, four per fat spot.
    /// </summary>
    static Vector3[] Over(int times, Transform group)
    {
        List<Vector3> points = new List<Vector3>();
        foreach (Transform spot in group.GetComponentsInChildren<Transform>())
        {
            for (int i = 0; spot != group && i < times; i++)
            {
                points.Add(spot.position);
            }
        }
        return points.ToArray();
    }

    static void Load(string scene)
    {
        SceneManager.LoadSceneAsync(scene);
        Frames(0.1f);
    }

    static void Drop(Component tool, Transform target)
    {
        TouchScreen.Drag(tool.gameObject, Over(2, target));
    }

    // The tap prompt, the countdown, then taps left and right in turn.
    static void Ride(int taps)
    {
        TouchScreen.Tap(Training.tapBegin.gameObject);
        Frames(2.9f);
        for (int i = 0; i < taps; i++)
        {
            // Even taps hit the left pedal and odd ones the right, so a ride starts on the left
            // and Ride(30) ends on the right.
            TouchScreen.Tap((i % 2 == 0 ? Training.pedalL : Training.pedalR).gameObject);
            Frames(0.35f);
        }
    }

    [Fact]
    public void ClothesJuiceAndOilFromTheIntroThenTheRun()
    {
        Register();
        Load("Level1");
        Frames(1.4f);
        Assert.Equal("Oh no, please! I don't wanna go to the gym!", Hub.text.text);
        Assert.Contains("plays Sound/LevelStory/Girl/1 - Oh no", Log);
        // After 7.5 seconds in all, the intro animation is over and the tools can be used.
        Frames(6.1f);
        Assert.False(Hub.anim.activeSelf);
        Drop(Hub.clothsTool, Girl);
        Assert.True(Hub.clothsTool.sportGirl.activeSelf);
        Assert.False(Hub.clothsTool.nerdyGirl.activeSelf);
        Frames(2.6f);
        Assert.Equal(363f, Hub.toolsPlate.GetComponent<RectTransform>().anchoredPosition.x);

        Drop(Hub.juicer, GameObject.Find("Canvas").transform.Find("juiceCheck"));
        Frames(0.9f);
        JuicerManager w = MapScenes.Shown<JuicerManager>();
        Assert.Single(GameObject.Find("Canvas").GetComponentsInChildren<JuicerManager>());
        // Vegetables are taken in the order the window shows them: a shown sprite's index in
        // vegetableSprites picks the vegetable, and its piece fills Contents slot i.
        for (int i = 0; i < 3; i++)
        {
            int index = w.vegetableSprites.IndexOf(w.selectImage[i].sprite);
            Drop(w.vegetableGroup.GetChild(index), w.transform.Find("mouth"));
            Assert.Same(w.pieceSprites[index], w.Contents[i].sprite);
        }
        TouchScreen.Tap(w.cap.gameObject);
        Frames(1.1f);
        TouchScreen.Tap(w.press.gameObject);
        Frames(2.1f);
        Assert.Contains("plays Sound/Lv1/Food processor", Log);
        Drop(w.afterMixing.GetComponentInChildren<BlenderTool>(), w.transform.Find("glass"));
        // The window closes 6.5 seconds after the blender drop, but the juicer counts as finished
        // only 3.1 seconds later.
        Frames(6.5f);
        Assert.Null(MapScenes.Shown<JuicerManager>());
        Assert.False(Hub.isToolFinished("juicer"));
        Frames(3.1f);
        Assert.True(Hub.isToolFinished("juicer"));

        // Twenty points in one drag; the oil is finished at once, with no wait.
        TouchScreen.Drag(Hub.oil.gameObject, Over(4, Fat));
        Assert.Contains("plays Sound/Lv1/6- Ew! It's so sticky!", Log);
        Assert.True(Hub.isToolFinished("oil"));
        TouchScreen.Tap(Hub.runBtn.gameObject);
        Frames(1.1f);
        Assert.Equal("Level1_Run", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RunSceneFillsTheHeartInThirtyTapsAndTheHubCountsTheRun()
    {
        Register();
        Load("Level1_Run");
        Assert.Contains("plays Sound/Training/hannah12", Log);
        Ride(30);
        Assert.Contains("role plays animation run (loop)", Log);
        Assert.Equal(1f, Training.heartFilled.fillAmount);
        Assert.NotNull(GameObject.Find("Canvas").transform.Find("particles_finishlevel"));
        // Two seconds after the heart is full the hub is active again; its done mark is checked
        // 1.1 seconds later.
        Frames(2f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Frames(1.1f);
        Assert.True(Hub.runDone.activeSelf);
        Assert.False(Hub.bicycleDone.activeSelf);
        Assert.True(Hub.isToolFinished("run"));
        Assert.DoesNotContain("Oh no, please", Log);
    }

    [Fact]
    public void JuicerRefusesAVegetableThatWasNotChosen()
    {
        Register();
        // With the run already finished, the juicer is dropped 1.2 seconds after loading, without
        // the 7.5 seconds of intro the first test waits out.
        ExerciseUI.FinishRun();
        Load("Level1");
        Frames(1.2f);
        Drop(Hub.juicer, GameObject.Find("Canvas").transform.Find("juiceCheck"));
        Frames(0.9f);
        JuicerManager w = MapScenes.Shown<JuicerManager>();
        int other = 0;
        // Finds the first index whose sprite is not among the three shown; only three of the six
        // can match, so the loop stops by index 3.
        while (w.selectImage.Exists(i => i.sprite == w.vegetableSprites[other]))
        {
            other++;
        }
        Transform veg = w.vegetableGroup.GetChild(other);
        Vector3 start = veg.position;
        Drop(veg, w.transform.Find("mouth"));
        Frames(0.4f);
        Assert.True(veg.gameObject.activeSelf);
        Assert.Equal(start, veg.position);
        Assert.NotSame(w.pieceSprites[other], w.Contents[0].sprite);
        // A chosen vegetable dropped next, even the second one shown, lands in Contents[0]: the
        // slots fill in drop order.
        int chosen = w.vegetableSprites.IndexOf(w.selectImage[1].sprite);
        Drop(w.vegetableGroup.GetChild(chosen), w.transform.Find("mouth"));
        Assert.Same(w.pieceSprites[chosen], w.Contents[0].sprite);
    }

    [Fact]
    public void BicyclePedalsMustAlternate()
    {
        Register();
        Load("Level1_Bicycle");
        TouchScreen.Tap(Training.tapBegin.gameObject);
        Frames(2.9f);
        // A right pedal before any left adds nothing.
        TouchScreen.Tap(Training.pedalR.gameObject);
        Frames(0.35f);
        Assert.Equal(0f, Training.heartFilled.fillAmount);
        // Ride taps the prompt again and then the left pedal; the next left makes two lefts in a
        // row, and the heart then holds only one step, 1/30.
        Ride(1);
        TouchScreen.Tap(Training.pedalL.gameObject);
        Frames(0.35f);
        Assert.Equal(1 / 30f, Training.heartFilled.fillAmount);
        TouchScreen.Tap(Training.pedalR.gameObject);
        Frames(0.35f);
        Assert.Equal(2 / 30f, Training.heartFilled.fillAmount, 4);
    }

    [Fact]
    public void FlagsCarryAcrossTheBicycleSceneAndResetClearsThem()
    {
        Register();
        // All hub tools and the run are marked finished, so the hub reached after the bicycle
        // shows their state.
        ExerciseUI.FinishWear();
        ExerciseUI.FinishJuice();
        ExerciseUI.FinishOil();
        ExerciseUI.FinishRun();
        Load("Level1_Bicycle");
        Ride(30);
        Frames(3.2f);
        Assert.True(Hub.clothsTool.sportGirl.activeSelf);
        Assert.True(Hub.isToolFinished("juicer") && Hub.isToolFinished("oil") && Hub.isToolFinished("bicycle"));
        Assert.False(Hub.belly.activeSelf);
        Assert.True(Hub.sweat.activeSelf);
        // The towel passes each of the two sweat spots four times; this finishes the level and
        // unlocks map level 2.
        TouchScreen.Drag(Towel.gameObject, Over(4, Hub.sweat.transform));
        Assert.Contains("plays Sound/Lv1/7 - Oh, fresh!", Log);
        Assert.Equal(2, UnlockManager.instance.GetUnlockMapLevel());
        Frames(1.1f);
        Assert.NotNull(GameObject.Find("Canvas").transform.Find("particles_finishlevel"));
        Frames(7.1f);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);

        // With the flags still set, the hub loads with the sweat hidden and hands over to the
        // Loading scene within 0.1 seconds.
        Load("Level1");
        Frames(1.2f);
        Assert.False(Hub.sweat.activeSelf);
        Frames(0.1f);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);

        // After Reset, with only run and bicycle set again, the sweat shows while the outfit,
        // juicer and oil start over.
        ExerciseUI.Reset();
        ExerciseUI.FinishRun();
        ExerciseUI.FinishBicycle();
        Load("Level1");
        Frames(1.2f);
        Assert.True(Hub.sweat.activeSelf);
        Assert.False(Hub.clothsTool.sportGirl.activeSelf);
        Assert.False(Hub.isToolFinished("juicer") || Hub.isToolFinished("oil"));
    }
}
