/*
 * Builds the level 6 venue scene in code, with its decorations, chairs, invitation and the ending.
 * BuildLevel gives each of six tools a panel named from Panels, with two options. Most panels have
 * an OK that finishes the tool. The invitation panel has an inert OK and is sent from a window
 * instead, and the chair panel holds a ChairTool that is dropped on four chair spots. The ending
 * object with the bride and her make-up starts hidden. Play, Open, Decorate and DropChair drive
 * it. The tests cover the full decoration, the vows in the saved dress, window reuse, chair spots
 * and how the ending picks its files.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Level 6, the venue: the decorations, the invitation, the chairs; then the ending.
/// </summary>
public class Level6Tests : GameTest
{
    // In WeddingType's order; the tools are tool1..tool6, their panels named after these.
    static readonly string[] Panels = { "arch", "carpet", "flower", "invitation", "chair", "balloon" };
    /// <summary>
    /// Set by BuildLevel on load; valid only after Play.
    /// </summary>
    WeddingUI ui;
    /// <summary>
    /// The ChairManager and the ending both use it as their gameUI, and the tests read its position
    /// and scale.
    /// </summary>
    Transform venue;
    ChairTool chairTool;
    EndingManager ending;
    EndingDress bride;
    DressManager makeUp;

    // Level6_WeddingLayout: the venue (its four chairs are the chair tool's spots), the tools,
    // a panel each under the second tool set, the ending hidden.
    void BuildLevel()
    {
        Transform canvas = SceneBuilder.Roots().transform;
        ui = LevelUI<WeddingUI>(canvas);
        ui.secondTool = new GameObject("SecondTools").AddComponent<SecondTools>();
        ui.secondTool.transform.SetParent(canvas, false);
        venue = new GameObject("venue").transform;
        venue.gameObject.AddComponent<Native2DLayerScaler>();
        // The UI fields are renderer arrays, so each piece of art is wrapped in a one-item array;
        // flowers join a left and a right renderer.
        System.Func<string, SpriteRenderer[]> art = n => new[] { SceneBuilder.Add<SpriteRenderer>(venue, n) };
        ui.arch = art("arch");
        ui.carpet = art("carpet");
        ui.flower = art("flowerL").Concat(art("flowerR")).ToArray();
        ui.balloon = art("balloon");
        Transform spots = new GameObject("chairs").transform;
        spots.SetParent(venue, false);
        ui.chairs = new[] { "chairL_1", "chairL_2", "chairR_1", "chairR_2" }.Select((n, i) =>
        {
            SpriteRenderer chair = SceneBuilder.Add<SpriteRenderer>(spots, n);
            // Chair spots sit at x -3, -1, 1 and 3 for i = 0 to 3, at y -2, each with a 1.5
            // collider for ChairTool drops.
            chair.transform.localPosition = new Vector3(i * 2 - 3, -2, 0);
            chair.gameObject.AddComponent<Collider2D>().size = new Vector2(1.5f, 1.5f);
            return chair;
        }).ToArray();
        ChairManager chairs = venue.gameObject.AddComponent<ChairManager>();
        chairs.gameUI = venue;
        for (int i = 0; i < 6; i++)
        {
            WeddingTool tool = SceneBuilder.Add<WeddingTool>(ui.toolsPlate.transform, "tool" + (i + 1));
            tool.toolName = Panels[i];
            // Casting the loop index relies on Panels being in WeddingType's order.
            tool.type = (WeddingType)i;
            Transform panel = new GameObject(Panels[i]).transform;
            panel.SetParent(ui.secondTool.transform, false);
            panel.gameObject.SetActive(false);
            // Every panel gets an ok object, and the options point at it. Only the non-invitation
            // panels give it a Button and a WeddingManager.
            GameObject ok = new GameObject("ok");
            ok.transform.SetParent(panel, false);
            // The invitation is sent from its window; the others have an OK.
            if (tool.type == WeddingType.Invitation)
            {
                ui.invitationTool = tool;
            }
            else
            {
                ok.AddComponent<Button>();
                ok.AddComponent<WeddingManager>().tool = tool;
            }
            for (int k = 1; k <= 2; k++)
            {
                WeddingClcik option = new GameObject("option" + k).AddComponent<WeddingClcik>();
                option.transform.SetParent(panel, false);
                option.gameObject.AddComponent<Toggle>();
                option.index = k;
                option.Ok = ok;
            }
            if (tool.type == WeddingType.Chair)
            {
                // The ChairManager gets the chair tool, and the ChairTool's targets are the four
                // spots.
                chairs.tool = tool;
                chairTool = new GameObject("chairTool").AddComponent<ChairTool>();
                chairTool.transform.SetParent(panel, false);
                chairTool.collidersContainer = spots;
                SceneBuilder.Fill(chairTool);
            }
        }
        ui.ending = new GameObject("ending");
        ending = ui.ending.AddComponent<EndingManager>();
        // The ending works on the venue; the ending test expects it to scale it to 2.3 and move
        // it.
        ending.gameUI = venue.gameObject;
        SceneBuilder.Fill(ending);
        bride = SceneBuilder.Add<EndingDress>(ui.ending.transform, "bride");
        makeUp = bride.gameObject.AddComponent<DressManager>();
        // The make-up manager is given the bride's own renderers.
        makeUp.eyeShadow = bride.eyeShadow;
        makeUp.bluser = bride.bluser;
        makeUp.eyeline = bride.eyeline;
        makeUp.eyelash = bride.eyelash;
        SceneBuilder.Fill(makeUp);
        // Hidden until the level finishes; ShowEnding instead shows it directly.
        ui.ending.SetActive(false);
        SceneBuilder.Fill(ui);
    }

    // From the level's start to the tools on the plate.
    void Play(float seconds = 7f)
    {
        MapScenes.Register();
        MapScenes.FirstEnter(false);
        Scenes.Prefab("Particle/1toolstar");
        Scenes.Prefab("Particle/particles_finishlevel");
        // Registers the window created when an invitation option is picked.
        Scenes.Window<InvitationWindow>("Invitation");
        SceneManager.Register("Level6_WeddingLayout", BuildLevel);
        SceneManager.LoadSceneAsync("Level6_WeddingLayout");
        Frames(seconds);
    }

    // Taps the tool and waits for its panel.
    Transform Open(int i)
    {
        // Tool i is named tool(i+1), so index 0 taps tool1.
        TouchScreen.Tap(ui.toolsPlate.transform.Find("tool" + (i + 1)).gameObject);
        Frames(2.1f);
        Transform panel = ui.secondTool.transform.Find(Panels[i]);
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal(351, ui.secondTool.GetComponent<RectTransform>().anchoredPosition.x, 2);
        return panel;
    }

    static void Tap(Transform panel, string name)
    {
        TouchScreen.Tap(panel.Find(name).gameObject);
    }

    void DropChair(int spot)
    {
        TouchScreen.Drag(chairTool.gameObject, ui.chairs[spot].transform.position);
        // 0.4 seconds after each drop before the next.
        Frames(0.4f);
    }

    InvitationWindow[] Windows()
    {
        // Searched on each call, so it comes back empty once the window has closed.
        return GameObject.Find("Canvas").GetComponentsInChildren<InvitationWindow>();
    }

    // Picks the option, drops the chairs on their spots, then OK (the invitation: send).
    void Decorate(int i, int option)
    {
        Transform panel = Open(i);
        Tap(panel, "option" + option);
        // The chair spots are dropped on only for index 4, the chair tool.
        for (int spot = 0; spot < 4 && i == 4; spot++)
        {
            DropChair(spot);
        }
        Frames(0.4f);
        // Index 3, the invitation, is confirmed with the window's send button; all others with
        // their panel's OK.
        TouchScreen.Tap(i == 3 ? Windows()[0].send.gameObject : panel.Find("ok").gameObject);
        Frames(1.6f);
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void DecoratingTheVenueAndSendingTheInvitationStartsTheEnding()
    {
        Play(1.3f);
        Assert.Contains("plays Sound/LevelStory/Girl/1 - I‘m really getting married!", Log);
        Assert.Equal("I‘m really getting married!", ui.text.text);
        Frames(3.1f);
        Assert.False(ui.text.gameObject.activeSelf);
        Assert.Equal("arch/arch_1.png", ui.arch[0].sprite.name);
        Assert.Equal("carpet/carpet_1.png", ui.carpet[0].sprite.name);
        Assert.Equal("weddingflower/flower_1.png", ui.flower[1].sprite.name);
        Frames(2.6f);
        Assert.True(ui.backMap.gameObject.activeSelf);
        Assert.Equal(363, ui.toolsPlate.GetComponent<RectTransform>().anchoredPosition.x, 2);

        // The order is arch, balloon, chair, carpet, invitation and flower, leaving flower last.
        Decorate(0, 2);
        Assert.Contains("plays Sound/Lv6/3 - choose your favorite one", Log);
        Assert.Contains("plays Sound/Lv6/1 - I love this one!", Log);
        Assert.Equal("arch/arch_2.png", ui.arch[0].sprite.name);
        Assert.Equal(363, ui.toolsPlate.GetComponent<RectTransform>().anchoredPosition.x, 2);
        Decorate(5, 1);
        Assert.Equal("balloon/balloon_1.png", ui.balloon[0].sprite.name);
        Assert.Contains("plays Sound/Lv6/2 - I love balloon", Log);
        int seen = Log.Length;
        Decorate(4, 2);
        // All four chairs take option 2's file.
        Assert.All(ui.chairs, c => Assert.Equal("chair/chair_2.png", c.sprite.name));
        Assert.Contains("plays Sound/UI/shiny", Log.Substring(seen));
        // The third panel opened plays its prompt once.
        Assert.Equal(1, Count("plays Sound/Common/Nice", seen));
        // After the chairs are done the venue is back at x 0.
        Assert.Equal(0, venue.localPosition.x, 2);
        Decorate(1, 2);
        Assert.Equal("carpet/carpet_2.png", ui.carpet[0].sprite.name);
        // Arch, carpet, chair and balloon are finished; flower and invitation are not yet.
        Assert.Equal(new[] { "tool1", "tool2", "tool5", "tool6" }, new[] { "tool1", "tool2", "tool3", "tool4", "tool5", "tool6" }.Where(ui.isToolFinished));
        Decorate(3, 2);
        Assert.Empty(Windows());
        Assert.True(ui.isToolFinished("tool"));
        Assert.DoesNotContain("magicfinish", Log);
        // Sending the invitation fifth does not start the ending.
        Assert.False(ui.ending.activeSelf);
        Decorate(2, 2);
        Assert.Equal("weddingflower/flower_2.png", ui.flower[0].sprite.name);
        // Finishing the last panel plays the closing sound at once, but the ending appears only
        // 0.6 seconds later, with the plate moved out to -200.
        Assert.Contains("plays Sound/UI/magicfinish", Log);
        Assert.False(ui.ending.activeSelf);
        Frames(0.6f);
        Assert.True(ui.ending.activeSelf);
        Assert.Equal(-200, ui.toolsPlate.GetComponent<RectTransform>().anchoredPosition.x, 2);
        Assert.DoesNotContain("Error", Log);
    }

    [Fact]
    public void TheEndingPlaysTheVowsInTheSavedDressThenFinishesTheGame()
    {
        // As levels 3 and 4 leave them.
        GameManager game = Singleton<GameManager>.Instance;
        // Saved choices are set before the scene loads, so the ending reads them.
        game.SetMaxLevel(5);
        game.eyeShadowIndex = game.lipStickIndex = game.necklaceIndex = game.shoesIndex = 1;
        game.blusherIndex = game.hairIndex = game.weddingDressIndex = game.flowerIndex = 2;
        game.veilIndex = 3;
        Play();
        // The invitation comes last here, so sending it finishes the level.
        foreach (int i in new[] { 0, 1, 2, 5, 4, 3 })
        {
            Decorate(i, 2);
        }
        Frames(2.2f);
        Assert.True(ui.ending.activeSelf);
        Assert.Contains("AudioSource plays endingBGM (loop)", Log);
        string[] files = { "eyeshadow/eyeshadow_1", "lipstick/lip_1", "blusher/blusher_2", "hair/hair_2", "veil/veilA_3", "veilB/veilB_3", "weddingdress/weddingdress_2", "endingflower/endingflower_2", "shoes/shoes_1", "necklace/necklace_1" };
        SpriteRenderer[] parts = { bride.eyeShadow, makeUp.mouth, bride.bluser, bride.hair, bride.veil, bride.veilBack, bride.weddingDress, bride.flower, bride.shoes, bride.necklace };
        // A hidden part yields null and fails the match. Each shown file follows its saved index,
        // for example veilIndex 3 giving veilA_3 and veilB_3, and flowerIndex 2 giving
        // endingflower_2.
        Assert.Equal(files.Select(f => f + ".png"), parts.Select(r => r.gameObject.activeSelf ? r.sprite.name : null));
        Assert.Equal(1, bride.veilbSlot.displayIndex);

        Frames(4.5f);
        // 4.5 seconds into the ending the venue is zoomed to 2.3 and moved; the first vow is
        // shown.
        Assert.Equal(2.3f, venue.localScale.x, 2);
        Assert.Equal(new Vector3(0.28f, -5.68f, 100), venue.localPosition);
        Assert.Equal("I promise to love and care for you.", ending.text.text);
        Assert.Contains("plays Sound/Ending/Daniel/1 - I promise to love and care for you", Log);
        Transform dialog = ending.dialogOffset.transform;
        float left = dialog.localPosition.x;
        Frames(21.3f);
        Assert.Equal("On this day, I give you my heart, my promise.", ending.text.text);
        // The dialog box shifts 65 left for the second vow. For the last line it sits 17 left of
        // the start, with its background flipped.
        Assert.Equal(left - 65, dialog.localPosition.x, 2);
        Frames(16.6f);
        Assert.Equal("Oh, that’s my girl", ending.text.text);
        Assert.Contains("plays Sound/Ending/Adam/1 - Oh, that’s my girl", Log);
        Assert.Equal(left - 17, dialog.localPosition.x, 2);
        Assert.Equal(-1, ending.dialogBg.localScale.x);
        // Eight ending voice lines have played in all before the game is marked finished.
        Assert.Equal(8, Count("plays Sound/Ending/", 0));
        Assert.False(game.gameFinish);
        Frames(4.1f);
        Assert.False(ending.text.gameObject.activeSelf);
        // 4.1 seconds after the last line the text hides and the game is finished. Map level 6
        // stays unlocked, and once the map loads every level button is enabled.
        Assert.True(game.gameFinish);
        Assert.Equal(6, UnlockManager.instance.GetUnlockMapLevel());
        Frames(4.1f);
        LoadsThrough("Map");
        Assert.True(MapManager._instance.levelBtns.All(b => b.enabled));
        Assert.DoesNotContain("Error", Log);
    }

    [Fact]
    public void TheInvitationWindowIsReusedWhileOpen()
    {
        Play();
        Transform panel = Open(3);
        Tap(panel, "option1");
        Frames(0.4f);
        // Picking an invitation option opens exactly one window.
        InvitationWindow window = Windows().Single();
        Assert.Equal("invitation/invitation_1.png", window.invitation.sprite.name);
        Tap(panel, "option2");
        Frames(0.4f);
        // A second option reuses the open window and changes its sprite. Without send the tool
        // stays unfinished.
        Assert.Same(window, Windows().Single());
        Assert.Equal("invitation/invitation_2.png", window.invitation.sprite.name);
        Assert.False(ui.isToolFinished("tool"));
    }

    [Fact]
    public void FourDistinctChairSpotsNotFourDropsFinishTheChairs()
    {
        Play();
        Open(4);
        int seen = Log.Length;
        // Four drops on the same spot, then spots 0 and 1, still do not finish the chairs; the
        // venue sits at x 0.6 while the panel is open.
        for (int k = 0; k < 4; k++)
        {
            DropChair(2);
        }
        DropChair(0);
        DropChair(1);
        Frames(1);
        Assert.DoesNotContain("shiny", Log.Substring(seen));
        Assert.Equal(0.6f, venue.localPosition.x, 2);
        // Spot 2 again adds nothing; only the fourth distinct spot, 3, plays the finishing sound.
        // The venue is back at x 0 a second later.
        DropChair(2);
        Assert.DoesNotContain("shiny", Log.Substring(seen));
        DropChair(3);
        Assert.Contains("plays Sound/UI/shiny", Log.Substring(seen));
        Frames(1);
        Assert.Equal(0, venue.localPosition.x, 2);
    }

    // The ending shown as the level's finish shows it.
    void ShowEnding()
    {
        // Shows the ending 0.1 seconds after load, with no decoration, reading whatever choices
        // are saved.
        Play(0.1f);
        ui.ending.SetActive(true);
        Frames(0.1f);
    }

    [Fact]
    public void TheEndingSkipsItemsNeverChosen()
    {
        ShowEnding();
        // With no saved choices these parts stay hidden with no sprite. The dress is shown with no
        // sprite, and the shoes show shoes_0.
        foreach (SpriteRenderer part in new[] { bride.bluser, bride.flower, bride.hair, bride.veil, bride.veilBack, bride.necklace, bride.eyeShadow, bride.eyeline, bride.eyelash })
        {
            Assert.False(part.gameObject.activeSelf);
            Assert.Null(part.sprite);
        }
        Assert.Null(makeUp.mouth.sprite);
        Assert.Equal(0, bride.hairSlot.displayIndex);
        Assert.True(bride.weddingDress.gameObject.activeSelf);
        Assert.Null(bride.weddingDress.sprite);
        Assert.Equal("shoes/shoes_0.png", bride.shoes.sprite.name);
        Assert.DoesNotContain("Error", Log);
    }

    [Fact]
    public void TheBackVeilFollowsTheVeilNotTheHair()
    {
        GameManager game = Singleton<GameManager>.Instance;
        game.veilIndex = 2;
        game.hairIndex = 1;
        ShowEnding();
        // Veil 2 with hair 1 gives back veil veilB_2.
        Assert.Equal("veilB/veilB_2.png", bride.veilBack.sprite.name);
        // Resets the engine so the ending can be loaded a second time with new choices.
        EngineLoop.Reset();
        game.veilIndex = 7;
        game.hairIndex = 2;
        ShowEnding();
        Assert.Equal("veil/veilA_7.png", bride.veil.sprite.name);
        // Veil 7 hides the back veil and its slot shows index 0, whatever the hair is.
        Assert.False(bride.veilBack.gameObject.activeSelf);
        Assert.Equal(0, bride.veilbSlot.displayIndex);
    }
}
