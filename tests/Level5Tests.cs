/*
 * Builds the level 5 wedding ring scene in code and drives it with drags and taps. BuildLevel puts
 * the ring layers and four dent targets on the box and the stone layers on the desk. The plate
 * gets six tools: three pickers that open the Ring, Stone and Diamond panels, plus a hammer, a
 * scrub and a spray. The polisher lives in the Diamond panel. Part, Layer, Tool, Picker and Panel
 * build the pieces. Pick runs one picker from the drop to OK. The tests cover the whole level, the
 * diamond tool's lock, the diamond file's link to the stone and the polishing stages.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Level 5, the ring: the hammer, scrub and spray on the box's ring; the ring, stone and diamond
/// pickers with their panels; the polisher on the desk's stone.
/// </summary>
public class Level5Tests : GameTest
{
    WeddingRingUI ui;
    WeddingRingTool ringTool, stoneTool, diamondTool;
    HammerTool hammer;
    SpriteRubFadeTool scrub;
    SprayTool spray;
    DiamondShapeTool polisher;
    /// <summary>
    /// Parent of the four hammer targets; the hammer's collidersContainer.
    /// </summary>
    Transform dents;

    // Level5_WeddingRing: the box holds the ring (four dents, the dirt), the desk the stone; the
    // pickers' panels (Ring, Stone, Diamond) sit under the second tool set, the polisher in Diamond's.
    void BuildLevel()
    {
        Transform canvas = SceneBuilder.Roots().transform;
        ui = LevelUI<WeddingRingUI>(canvas);
        ui.secondTool = new GameObject("SecondTools").AddComponent<SecondTools>();
        ui.secondTool.transform.SetParent(canvas, false);
        // The box starts at x 7 with no collider; the intro moves it to 0.95. The desk sits at x 8
        // with a 3 by 3 collider.
        ui.box = Part(canvas, "box", 7, 0);
        ui.desk = Part(canvas, "desk", 8, 3);
        dents = new GameObject("dents").transform;
        dents.SetParent(ui.box.transform, false);
        for (int i = 0; i < 4; i++)
        {
            // Dents sit at x -0.75, -0.25, 0.25 and 0.75 for i = 0 to 3, each with a 0.3 collider.
            Part(dents, "dent" + i, i * 0.5f - 0.75f, 0.3f).AddComponent<Depression>();
        }
        ui.ring = Layer(ui.box, "ring", true, true);
        ui.dirtyRing = Layer(ui.box, "dirtyRing", true, true);
        ui.ringDiamond = Layer(ui.box, "ringDiamond", false, false);
        ui.stone = Layer(ui.desk, "stone", true, false);
        ui.stone1 = Layer(ui.desk, "stone1", false, false);
        ui.stone2 = Layer(ui.desk, "stone2", false, false);
        ui.baseStone1 = Layer(ui.desk, "baseStone1", false, false);
        ui.baseStone2 = Layer(ui.desk, "baseStone2", false, false);
        ui.deskDiamond = Layer(ui.desk, "deskDiamond", true, false);
        Transform plate = ui.toolsPlate.transform;
        // Each picker's target decides where it must be dropped: ring and stone on the ring,
        // diamond on the desk.
        ringTool = Picker(plate, "tool1", "Ring", WeddingRingTool.WeddingToolType.Ring, ui.ring.transform);
        hammer = Tool<HammerTool>(plate, "tool2", dents);
        scrub = Tool<SpriteRubFadeTool>(plate, "tool3", ui.dirtyRing.transform);
        // With rubCount 10, the main test's 11 drag points at one spot are enough to finish the
        // scrub; the spray below is set up the same way.
        scrub.rubType = SpriteRubFadeTool.RubType.Scrub;
        scrub.spriteCount = 1;
        scrub.rubCount = 10;
        spray = Tool<SprayTool>(plate, "tool4", ui.ring.transform);
        spray.rubCount = 10;
        stoneTool = Picker(plate, "tool5", "Stone", WeddingRingTool.WeddingToolType.Stone, ui.ring.transform);
        diamondTool = Picker(plate, "tool6", "Diamond", WeddingRingTool.WeddingToolType.Diamond, ui.desk.transform);
        ui.tool6 = diamondTool.gameObject;
        // The Diamond panel gets no tool, so it has no OK and its options' Ok stays null until the
        // loop below points them at the polisher.
        Transform panel = Panel("Diamond", ClickTool.ClickType.Diamond, null);
        polisher = new GameObject("tool7").AddComponent<DiamondShapeTool>();
        polisher.transform.SetParent(panel, false);
        polisher.tool6 = diamondTool;
        polisher.collidersContainer = ui.desk.transform;
        // 120 rubs finish the polisher; the polish test sees stage changes at 40 and 80 on the
        // way.
        polisher.rubCount = 120;
        polisher.rubSoundpath = "Sound/UI/Drill_01";
        SceneBuilder.Fill(polisher);
        ui.tool7 = polisher.gameObject;
        for (int k = 1; k <= 2; k++)
        {
            panel.Find("option" + k).GetComponent<ClickTool>().Ok = polisher.gameObject;
        }
        Panel("Ring", ClickTool.ClickType.Ring, ringTool);
        Panel("Stone", ClickTool.ClickType.Stone, stoneTool);
        // Fill runs last, after every field of the UI is assigned.
        SceneBuilder.Fill(ui);
    }

    /// <summary>
    /// Places a named object at local x. A positive size adds a square Collider2D of that side, and
    /// zero adds none.
    /// </summary>
    static GameObject Part(Transform parent, string name, float x, float size)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, 0, 0);
        if (size > 0)
        {
            go.AddComponent<Collider2D>().size = new Vector2(size, size);
        }
        return go;
    }

    /// <summary>
    /// A renderer child with an optional 2 by 2 collider, active or hidden from the start.
    /// </summary>
    static SpriteRenderer Layer(GameObject parent, string name, bool active, bool collider)
    {
        SpriteRenderer sprite = SceneBuilder.Add<SpriteRenderer>(parent.transform, name);
        if (collider)
        {
            sprite.gameObject.AddComponent<Collider2D>().size = new Vector2(2, 2);
        }
        sprite.gameObject.SetActive(active);
        return sprite;
    }

    /// <summary>
    /// Creates the tool under the plate, sets the container that holds its targets and returns
    /// whatever Fill returns.
    /// </summary>
    static T Tool<T>(Transform plate, string name, Transform targets) where T : CollisionTriggerTool
    {
        T tool = new GameObject(name).AddComponent<T>();
        tool.transform.SetParent(plate, false);
        tool.collidersContainer = targets;
        return SceneBuilder.Fill(tool);
    }

    /// <summary>
    /// secondToolName must equal a Panel name, because Pick and Shown find the panel by it.
    /// </summary>
    static WeddingRingTool Picker(Transform plate, string name, string panel, WeddingRingTool.WeddingToolType type, Transform target)
    {
        WeddingRingTool tool = Tool<WeddingRingTool>(plate, name, target);
        tool.secondToolName = panel;
        tool.type = type;
        return tool;
    }

    // Two options; the ring and stone panels have an OK that finishes their picker.
    Transform Panel(string name, ClickTool.ClickType type, BaseTool tool)
    {
        Transform panel = new GameObject(name).transform;
        panel.SetParent(ui.secondTool.transform, false);
        panel.gameObject.SetActive(false);
        // Without a tool no OK is made, so Pick taps no OK there and the panel stays open.
        GameObject ok = null;
        if (tool != null)
        {
            WeddingRingFinishManager finish = SceneBuilder.Add<WeddingRingFinishManager>(panel, "ok");
            finish.gameObject.AddComponent<Button>();
            finish.transform.localScale = Vector3.zero;
            // The OK finishes the picker that opened the panel.
            finish.tool = tool;
            ok = finish.gameObject;
        }
        for (int k = 1; k <= 2; k++)
        {
            ClickTool option = new GameObject("option" + k).AddComponent<ClickTool>();
            option.transform.SetParent(panel, false);
            option.gameObject.AddComponent<Toggle>();
            option.index = k;
            option.type = type;
            option.Ok = ok;
        }
        return panel;
    }

    // From the level's start to the tools on the plate.
    void Play(float seconds = 9.6f)
    {
        MapScenes.Register();
        MapScenes.FirstEnter(false);
        Scenes.Prefab("Particle/1toolstar");
        Scenes.Prefab("Particle/particles_finishlevel");
        // Any load of Prefab/FingerTips gets a new object with a FingerTool.
        Resources.Register("Prefab/FingerTips", () => new GameObject("FingerTips").AddComponent<FingerTool>().gameObject);
        SceneManager.Register("Level5_WeddingRing", BuildLevel);
        SceneManager.LoadSceneAsync("Level5_WeddingRing");
        Frames(seconds);
    }

    /// <summary>
    /// Repeats one point as a single drag. With points 11 the tool is rubbed 11 times at the same
    /// spot.
    /// </summary>
    static void Drag(BaseTool tool, Vector3 at, int points = 1)
    {
        TouchScreen.Drag(tool.gameObject, Enumerable.Repeat(at, points).ToArray());
    }

    Transform Shown(string panel)
    {
        return ui.secondTool.transform.Find(panel);
    }

    // Drops the picker on its target, waits for its panel, picks the options in turn; OK if it has one.
    void Pick(WeddingRingTool tool, Vector3 at, params int[] options)
    {
        Drag(tool, at);
        // Waits 2.3 seconds for the panel, then asserts it is open. If the picker is still locked,
        // this assert fails.
        Frames(2.3f);
        Transform panel = Shown(tool.secondToolName);
        Assert.True(panel.gameObject.activeSelf);
        foreach (int k in options)
        {
            // Options are tapped back to back with no frames between, so only the last pick is
            // left showing.
            TouchScreen.Tap(panel.Find("option" + k).gameObject);
        }
        if (panel.Find("ok") != null)
        {
            TouchScreen.Tap(panel.Find("ok").gameObject);
            // After OK, 1.6 seconds pass before the panel is expected closed.
            Frames(1.6f);
            Assert.False(panel.gameObject.activeSelf);
        }
    }

    void ChooseStoneAndDiamond(int stone, int diamond)
    {
        Pick(stoneTool, ui.ring.transform.position, stone);
        // The extra 1.5 seconds let the stone panel's slide finish before the diamond picker is
        // dropped.
        Frames(1.5f);
        Pick(diamondTool, ui.desk.transform.position, diamond);
        Frames(0.1f);
    }

    bool[] StonesShown()
    {
        // Order: stone, stone1, stone2, baseStone1, baseStone2.
        return new[] { ui.stone, ui.stone1, ui.stone2, ui.baseStone1, ui.baseStone2 }.Select(s => s.gameObject.activeSelf).ToArray();
    }

    [Fact]
    public void FixingTheRingAndSettingItsDiamondFinishesTheLevelAndGoesToTheMap()
    {
        Play(2.5f);
        Assert.Contains("plays Sound/LevelStory/Girl/1 - Diamond is just the crystalline form of the element carbon", Log);
        Assert.Equal("Diamond is just the crystalline form of the element carbon.", ui.text.text);
        Frames(2);
        Assert.Contains("plays Sound/LevelStory/Boy/1 - Nobody cares.", Log);
        Assert.Equal("Nobody cares.", ui.text.text);
        Frames(5.1f);
        Assert.False(ui.text.gameObject.activeSelf);
        Assert.True(ui.backMap.gameObject.activeSelf);
        // At the end of the intro the box has moved from x 7 to 0.95.
        Assert.Equal(0.95f, ui.box.transform.localPosition.x, 2);
        Assert.Equal(363, ui.toolsPlate.GetComponent<RectTransform>().anchoredPosition.x, 2);

        Pick(ringTool, ui.ring.transform.position, 2);
        Assert.Equal("ring/ring_2.png", ui.ring.sprite.name);
        Assert.Equal("dirtyring/dirtyring_2.png", ui.dirtyRing.sprite.name);
        Frames(1);
        // One drag passes over all four dents in order, from dent0 to dent3.
        TouchScreen.Drag(hammer.gameObject, Enumerable.Range(0, 4).Select(i => dents.GetChild(i).position).ToArray());
        Assert.Contains("plays Sound/Lv5/1- watch out the hammer", Log);
        Frames(3.1f);
        // The last dent has shrunk to zero 3.1 seconds after the hammer pass.
        Assert.Equal(Vector3.zero, dents.GetChild(3).localScale);
        Assert.True(ui.isToolFinished("tool2"));
        Drag(scrub, ui.dirtyRing.transform.position, 11);
        // Scrubbing fades the dirty ring to alpha 0. The spray then leaves the clean ring at alpha
        // 1.
        Assert.Equal(0, ui.dirtyRing.color.a);
        Assert.True(ui.isToolFinished("tool3"));
        Drag(spray, ui.ring.transform.position, 11);
        Assert.Equal(1, ui.ring.color.a);
        Assert.True(ui.isToolFinished("tool4"));
        Frames(1);

        ChooseStoneAndDiamond(2, 1);
        Assert.True(polisher.gameObject.activeSelf);
        // Choosing the diamond opens the polisher, yet tool6 stays unfinished until polishing
        // ends.
        Assert.Equal(new[] { "tool1", "tool2", "tool3", "tool4", "tool5" }, new[] { "tool1", "tool2", "tool3", "tool4", "tool5", "tool6" }.Where(ui.isToolFinished));
        Drag(polisher, ui.desk.transform.position, 120);
        Frames(1.1f);
        Assert.True(ui.isToolFinished("tool6"));
        Assert.Equal(6, UnlockManager.instance.GetUnlockMapLevel());
        Frames(2.1f);
        Assert.True(ui.ringDiamond.gameObject.activeSelf);
        // Stone 2 and diamond 1 give diamond2_1, and the box has moved on to x 0.46.
        Assert.Equal("diamond/diamond2_1.png", ui.ringDiamond.sprite.name);
        Assert.Equal(0.46f, ui.box.transform.localPosition.x, 2);
        foreach (string voice in new[] { "Lv5/2 - Yes, I like it!", "Lv5/3 - I like this color", "Lv5/4 - choose a big shining diamond", "Lv2/1 - Oh, much better~", "Common/sparkling", "UI/Drill_01" })
        {
            Assert.Contains("plays Sound/" + voice, Log);
        }
        Frames(4.6f);
        Assert.Contains("plays Sound/UI/magicfinish", Log);
        // 4.6 seconds after the finish the level is still loaded; the map follows after 0.3
        // seconds more.
        Assert.Equal("Level5_WeddingRing", SceneManager.GetActiveScene().name);
        Frames(0.3f);
        LoadsThrough("Map");
        Assert.DoesNotContain("Error", Log);
    }

    [Fact]
    public void TheDiamondToolStaysLockedUntilTheStoneIsChosen()
    {
        Play();
        Vector3 rest = diamondTool.transform.position;
        // Dropped before any stone is chosen, the diamond tool goes back to its rest position and
        // its panel stays hidden.
        Drag(diamondTool, ui.desk.transform.position);
        Frames(2.3f);
        Assert.Equal(rest, diamondTool.transform.position);
        Assert.False(Shown("Diamond").gameObject.activeSelf);
        Drag(stoneTool, ui.ring.transform.position);
        Frames(2.3f);
        TouchScreen.Tap(Shown("Stone").Find("option1").gameObject);
        Frames(3);
        // A stone option is picked but its OK is not yet tapped, and the diamond stays locked.
        // Only after OK does the diamond panel open.
        Drag(diamondTool, ui.desk.transform.position);
        Frames(2.3f);
        Assert.False(Shown("Diamond").gameObject.activeSelf);
        TouchScreen.Tap(Shown("Stone").Find("ok").gameObject);
        Frames(2.6f);
        Pick(diamondTool, ui.desk.transform.position);
    }

    [Fact]
    public void TheDiamondsFileFollowsTheChosenStone()
    {
        Play();
        // Options 1 then 2 leave stone 2 chosen.
        Pick(stoneTool, ui.ring.transform.position, 1, 2);
        Assert.Equal("stone/stone_2.png", ui.stone.sprite.name);
        Assert.Equal("stone2/stone2_2.png", ui.stone2.sprite.name);
        Frames(1.5f);
        Pick(diamondTool, ui.desk.transform.position, 1);
        // The diamond file name carries the stone's number, so stone 2 with diamond 1 gives
        // diamond2_1. The ring and desk diamonds share one sprite.
        Assert.Equal("diamond/diamond2_1.png", ui.ringDiamond.sprite.name);
        Assert.Same(ui.ringDiamond.sprite, ui.deskDiamond.sprite);
        // The Diamond panel has no OK, so it stays open after Pick and a second option can still
        // be tapped.
        TouchScreen.Tap(Shown("Diamond").Find("option2").gameObject);
        Assert.Equal("diamond/diamond2_2.png", ui.deskDiamond.sprite.name);
    }

    [Fact]
    public void PolishStagesComeAtFortyEightyAndOneTwenty()
    {
        Play();
        ChooseStoneAndDiamond(1, 1);
        Vector3 stone = ui.desk.transform.position;
        Assert.Equal(new[] { true, false, false, false, false }, StonesShown());
        // Rubs add up across separate drags. After 39 rubs nothing has changed yet, and rub 40
        // swaps in stone1 with baseStone1.
        Drag(polisher, stone, 39);
        Assert.Equal(new[] { true, false, false, false, false }, StonesShown());
        Drag(polisher, stone, 1);
        Assert.Equal(new[] { false, true, false, true, false }, StonesShown());
        Drag(polisher, stone, 39);
        Assert.Equal(new[] { false, true, false, true, false }, StonesShown());
        // Rub 80 swaps in stone2 with baseStone2.
        Drag(polisher, stone, 1);
        Assert.Equal(new[] { false, false, true, false, true }, StonesShown());
        Drag(polisher, stone, 39);
        Frames(1.1f);
        Assert.True(polisher.gameObject.activeSelf);
        Assert.False(ui.isToolFinished("tool6"));
        // Rub 119 leaves the polisher active. Rub 120 hides all five stone layers, hides the
        // polisher and finishes tool6.
        Drag(polisher, stone, 1);
        Frames(1.1f);
        Assert.Equal(new[] { false, false, false, false, false }, StonesShown());
        Assert.False(polisher.gameObject.activeSelf);
        Assert.True(ui.isToolFinished("tool6"));
        Frames(1.6f);
        // 1.6 seconds later the Diamond panel has closed and the plate is back at 363.
        Assert.False(Shown("Diamond").gameObject.activeSelf);
        Assert.Equal(363, ui.toolsPlate.GetComponent<RectTransform>().anchoredPosition.x, 2);
    }
}
