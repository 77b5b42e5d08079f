/*
 * Builds the level 4 dress-up scene in code and plays it through the test engine's frames and
 * taps. BuildLevel runs when Play loads the scene, so the tools, panels and role fields are only
 * set after Play. BuildLevel gives each of six categories a tool on the plate and a hidden panel
 * under the second tool set. Each panel holds an OK tied to that tool and numbered options. Open,
 * Pick and Ok tap those objects by name and wait for the slides. The tests check the full dress-up
 * path, the veil's back layer and that a finished category does not reopen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Level 4: the dress-up. Each category tool opens its option panel; OK closes it and finishes it.
/// </summary>
public class Level4Tests : GameTest
{
    /// <summary>
    /// Category indices, in the same order as Names, Types, tools, panels and Overlays, so one
    /// index picks matching entries in each.
    /// </summary>
    const int Dress = 0, Hair = 1, Necklace = 2, Shoes = 3, Veil = 4, Flower = 5;
    /// <summary>
    /// Each name is both the tool's toolName and its panel's GameObject name.
    /// </summary>
    static readonly string[] Names = { "dress", "hair", "necklace", "shoes", "veil", "flower" };
    static readonly DressType[] Types = { DressType.WeddingDress, DressType.Hair, DressType.Necklace, DressType.Shoes, DressType.Veil, DressType.Flower };
    DressUpUI ui;
    DressUpNPC role;
    readonly DressTool[] tools = new DressTool[6];
    readonly Transform[] panels = new Transform[6];

    // The panels sit under the second tool set in category order; the veil panel offers 8 options.
    void BuildLevel()
    {
        Transform canvas = SceneBuilder.Roots().transform;
        ui = LevelUI<DressUpUI>(canvas);
        ui.secondTool = new GameObject("SecondTools").AddComponent<SecondTools>();
        ui.secondTool.transform.SetParent(canvas, false);
        ui.secondTool.canvas = canvas.gameObject.AddComponent<CanvasScaler>();
        // The role starts hidden; the main test expects it still hidden 2.5 seconds in and shown
        // 8.6 seconds later.
        ui.role = role = SceneBuilder.Add<DressUpNPC>(canvas);
        role.gameObject.AddComponent<Animator>();
        role.gameObject.SetActive(false);
        SceneBuilder.Fill(ui);
        for (int i = 0; i < 6; i++)
        {
            // Tools are named tool0 to tool5 under the plate, indexed by category.
            tools[i] = SceneBuilder.Add<DressTool>(ui.toolsPlate.transform, "tool" + i);
            tools[i].toolName = Names[i];
            tools[i].type = Types[i];
            // The panel starts inactive and is only shown by tapping its tool, as Open expects.
            panels[i] = new GameObject(Names[i]).transform;
            panels[i].SetParent(ui.secondTool.transform, false);
            panels[i].gameObject.SetActive(false);
            FinishManager ok = SceneBuilder.Add<FinishManager>(panels[i], "ok");
            ok.gameObject.AddComponent<Button>();
            ok.transform.localScale = Vector3.zero;
            // Tying the OK to its own tool is what lets it close and finish that category whatever
            // order the panels are opened in.
            ok.tool = tools[i];
            // Options count from 1 so option k matches the _k sprite suffix the tests assert; the
            // veil gets options 1 to 8 and every other category gets 1 and 2.
            for (int k = 1; k <= (i == Veil ? 8 : 2); k++)
            {
                CollisionClickTool option = SceneBuilder.Add<CollisionClickTool>(panels[i], "option" + k);
                option.gameObject.AddComponent<Toggle>();
                option.toolIndex = k;
                // Every option of a panel points at that panel's OK.
                option.Ok = ok.gameObject;
            }
        }
    }

    // From the level's start to the tools on the plate.
    void Play(float seconds = 11.1f)
    {
        MapScenes.Register();
        MapScenes.FirstEnter(false);
        Scenes.Prefab("Particle/1toolstar");
        Scenes.Prefab("Particle/particles_finishlevel");
        // Registering BuildLevel under the scene name makes the load build this scene.
        SceneManager.Register("Level4_DressUp", BuildLevel);
        SceneManager.LoadSceneAsync("Level4_DressUp");
        Frames(seconds);
    }

    void Open(int i)
    {
        // The 2.1 seconds let the panel slide in before the caller checks it.
        TouchScreen.Tap(tools[i].gameObject);
        Frames(2.1f);
    }

    void Pick(int i, int option)
    {
        // No frames pass, so the overlay's sprite is checked at once after the tap.
        TouchScreen.Tap(panels[i].Find("option" + option).gameObject);
    }

    void Ok(int i)
    {
        TouchScreen.Tap(panels[i].Find("ok").gameObject);
        Frames(1.1f);
    }

    SpriteRenderer[] Overlays
    {
        // A new array on each call, in category order, so Overlays[i] is the renderer that
        // category i dresses.
        get { return new[] { role.wedding_dress, role.hair_dress, role.necklace, role.shoes_dress, role.veil, role.flower }; }
    }

    [Fact]
    public void DressingEveryCategoryUnlocksTheNextLevelAndGoesToTheMap()
    {
        // Stops early to catch the intro lines before the role appears.
        Play(2.5f);
        Assert.Contains("plays Sound/LevelStory/Girl/1 - I cannot breathe! Help!!", Log);
        Assert.Contains("plays Sound/LevelStory/Boy/1 - Oh my gosh!!", Log);
        Assert.Equal("Oh my gosh!! You are so beautiful! I am crying now!", ui.text.text);
        Assert.False(role.gameObject.activeSelf);
        Frames(8.6f);
        Assert.True(role.gameObject.activeSelf);
        Assert.False(ui.text.gameObject.activeSelf);
        Assert.True(ui.backMap.gameObject.activeSelf);
        // 363 is the plate's resting x; while a panel is open the plate moves to -200 and the
        // second tool set to 351.
        Assert.Equal(363, ui.toolsPlate.GetComponent<RectTransform>().anchoredPosition.x, 2);

        // Not in the panels' order: each OK must close the panel it belongs to.
        foreach (int i in new[] { Hair, Dress, Shoes, Necklace, Flower, Veil })
        {
            Open(i);
            Assert.True(panels[i].gameObject.activeSelf);
            Assert.Equal(351, ui.secondTool.GetComponent<RectTransform>().anchoredPosition.x, 2);
            Assert.Equal(-200, ui.toolsPlate.GetComponent<RectTransform>().anchoredPosition.x, 2);
            // Opening a category shows its option 1 before anything is picked.
            Assert.EndsWith("_1.png", Overlays[i].sprite.name);
            Pick(i, 2);
            Assert.EndsWith("_2.png", Overlays[i].sprite.name);
            Assert.True(Overlays[i].gameObject.activeSelf);
            Ok(i);
            Assert.False(panels[i].gameObject.activeSelf);
            // One more second lets the plate slide back after OK.
            Frames(1);
            Assert.Equal(363, ui.toolsPlate.GetComponent<RectTransform>().anchoredPosition.x, 2);
        }
        Assert.Equal("weddingdress/weddingdress_2.png", role.wedding_dress.sprite.name);
        GameManager game = Singleton<GameManager>.Instance;
        // Option 2 was picked in every category, so each saved index is 2.
        Assert.Equal(new[] { 2, 2, 2, 2, 2, 2 }, new[] { game.weddingDressIndex, game.hairIndex, game.necklaceIndex, game.shoesIndex, game.veilIndex, game.flowerIndex });
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { role.top.displayIndex, role.bottom.displayIndex, role.hair.displayIndex, role.shoes.displayIndex });
        foreach (string voice in new[] { "Lv4/2 - No,no,no.!", "Lv4/3 - beautiful", "Common/perfect", "Lv4/6 - sparkling", "Lv4/4 - Who will catch", "Lv4/5 - So romantic" })
        {
            Assert.Contains("plays Sound/" + voice, Log);
        }
        // Finishing all six categories unlocks map level 5 before the closing sound.
        Assert.Equal(5, UnlockManager.instance.GetUnlockMapLevel());
        Frames(4);
        Assert.Contains("AudioSource plays Sound/UI/magicfinish", Log);
        LoadsThrough("Map");
        Assert.DoesNotContain("Error", Log);
    }

    [Fact]
    public void VeilOptionsSevenAndEightHideTheBackVeil()
    {
        // The veil's back layer starts as veilB_1. Options 7 and 8 hide it, and any other option,
        // such as 3, shows it again with the matching veilB file.
        Play();
        Open(Veil);
        Assert.Equal("veilB/veilB_1.png", role.veilBack.sprite.name);
        Assert.True(role.veilBack.gameObject.activeSelf);
        Pick(Veil, 7);
        Assert.False(role.veilBack.gameObject.activeSelf);
        Assert.Equal("veil/veilA_7.png", role.veil.sprite.name);
        Pick(Veil, 3);
        Assert.Equal("veilB/veilB_3.png", role.veilBack.sprite.name);
        Assert.True(role.veilBack.gameObject.activeSelf);
        Pick(Veil, 8);
        Assert.False(role.veilBack.gameObject.activeSelf);
        Assert.Equal(8, Singleton<GameManager>.Instance.veilIndex);
        Ok(Veil);
        Frames(1);
        Open(Flower);
        Assert.True(role.flower.gameObject.activeSelf);
        // The back layer stays hidden after the veil is finished, and opening another category
        // does not bring it back.
        Assert.False(role.veilBack.gameObject.activeSelf);
    }

    [Fact]
    public void ACategoryOpensOnlyOnce()
    {
        Play();
        Open(Hair);
        Pick(Hair, 2);
        Ok(Hair);
        Frames(1);
        // Log entries before this offset are ignored by Count, so only the second tap's effects
        // are counted.
        int seen = Log.Length;
        TouchScreen.Tap(tools[Hair].gameObject);
        Frames(2.1f);
        // The second tap on a finished tool opens no panel, leaves the plate at 363 and logs no
        // RopeSwing. The hair's sprite and saved index stay at option 2.
        Assert.False(panels[Hair].gameObject.activeSelf);
        Assert.Equal(363, ui.toolsPlate.GetComponent<RectTransform>().anchoredPosition.x, 2);
        Assert.Equal(0, Count("RopeSwing", seen));
        Assert.Equal("hair/hair_2.png", role.hair_dress.sprite.name);
        Assert.Equal(2, Singleton<GameManager>.Instance.hairIndex);
        Open(Necklace);
        Pick(Necklace, 1);
        // Picking in another category changes only that category's index.
        Assert.Equal(2, Singleton<GameManager>.Instance.hairIndex);
        Assert.Equal(1, Singleton<GameManager>.Instance.necklaceIndex);
    }
}
