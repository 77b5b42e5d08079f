/*
 * The Level2_Spa scene is built in code around a face point. BuildSpa makes the spa screen and its
 * tool plate, and places a collider group at Face for each tool to work on; it keeps the tools and
 * colliders in instance fields, which xUnit renews for every test. Open registers the scene and
 * prefabs, loads it and steps the engine once; Ready also waits out the 8.5-second intro before
 * any tool is used. Each call to Drag is one drag, built from pieces that Stay makes by holding
 * the finger on a point. The tests then check Log, the slider and the tools' state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Level2Tests : GameTest
{
    static readonly Vector3 Face = new Vector3(0, 1, 0);
    /// <summary>
    /// Where the brow hairs are dropped after tweezing; each hair drag rests here for 45 points.
    /// </summary>
    static readonly Vector3 Tray = new Vector3(-7.89f, -3, 0);
    static readonly Vector3[] Corners = { new Vector3(-0.5f, -0.5f), new Vector3(0.5f, -0.5f), new Vector3(-0.5f, 0.5f), new Vector3(0.5f, 0.5f) };
    // Twelve points over the corners' square: the peel passes 90% at the eleventh.
    static readonly Vector3[] Grid = Enumerable.Range(0, 12).Select(i => new Vector3(i % 4 / 3f - 0.5f, i / 4 / 2f - 0.5f)).ToArray();
    Transform m_canvas;
    SpaUI spa;
    CleanTool brows;
    NeedleTool needle;
    RemoveAcneTool acne;
    FacialCleanserTool cleanser;
    ShowerTool shower;
    SpriteRubFadeTool cream;
    FacialMaskTool maskTool;
    FacePaintTool paint;
    CleanFacialMaskTool peel;
    Collider2D[] hairs, spots, creams;

    /// <summary>
    /// Tools stack down a column at x -7. childCount already counts the new tool, so the first tool
    /// under an empty parent sits at y 3 and the next at 2. Only with trigger does the tool get a
    /// UGUIDrag with its own trigger point child.
    /// </summary>
    T Tool<T>(Transform parent, string name, bool trigger = false) where T : BaseTool
    {
        T tool = new GameObject(name).AddComponent<T>();
        tool.transform.SetParent(parent, false);
        tool.transform.position = new Vector3(-7, 4 - parent.childCount, 0);
        if (trigger)
        {
            tool.gameObject.AddComponent<UGUIDrag>().triggerPos = new GameObject("trigger").transform;
            tool.GetComponent<UGUIDrag>().triggerPos.SetParent(tool.transform, false);
        }
        return tool;
    }

    // A group at the face with a collider of the given size at each local point.
    Transform Group(string name, float size, params Vector3[] at)
    {
        Transform group = new GameObject(name).transform;
        group.SetParent(m_canvas, false);
        group.position = Face;
        for (int i = 0; i < at.Length; i++)
        {
            Collider2D col = new GameObject(name + i).AddComponent<Collider2D>();
            col.size = Vector2.one * size;
            col.gameObject.AddComponent<SpriteRenderer>();
            col.transform.SetParent(group, false);
            col.transform.localPosition = at[i];
        }
        return group;
    }

    // A face-sized area whose children are the check points.
    Transform Area(string name, Vector3[] points)
    {
        Transform group = Group(name, 3, Vector3.zero);
        foreach (Vector3 p in points)
        {
            // Each point goes under the area's single collider, and the child just added is then
            // placed, so the points are the collider's children, not the group's.
            new GameObject("point").transform.SetParent(group.GetChild(0), false);
            group.GetChild(0).GetChild(group.GetChild(0).childCount - 1).localPosition = p;
        }
        return group;
    }

    // The Level2_Spa scene: the spa screen, its tool plate with the tools, the face areas they work on.
    void BuildSpa()
    {
        m_canvas = SceneBuilder.Roots().transform;
        spa = LevelUI<SpaUI>(m_canvas);
        Transform tools = spa.toolsPlate.transform;

        // The plate the tweezed hairs go to, parked at (-10, -3) with an empty-hair sprite child.
        Plate plate = new GameObject("plate").AddComponent<Plate>();
        plate.transform.position = new Vector3(-10, -3, 0);
        plate.gameObject.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("plate");
        plate.gameObject.AddComponent<Collider2D>();
        plate.emptySprite = new GameObject("hair").AddComponent<SpriteRenderer>().transform;
        plate.emptySprite.SetParent(plate.transform, false);
        SceneBuilder.Fill(plate);
        brows = Tool<CleanTool>(tools, "tool");
        brows.plate = plate;
        // Two hairs, one for each brow collider below.
        brows.cleanCount = 2;
        brows.collidersContainer = Group("brow", 0.4f, new Vector3(-0.5f, 1), new Vector3(0.5f, 1));
        SceneBuilder.Fill(brows).tool_default_Image.sprite = Resources.Load<Sprite>("tweezers");
        hairs = brows.collidersContainer.GetComponentsInChildren<Collider2D>();

        Transform pustules = Group("spot", 0.3f, new Vector3(-1, -0.5f), new Vector3(1, -0.5f));
        spots = pustules.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D spot in spots)
        {
            SceneBuilder.Fill(spot.gameObject.AddComponent<Pustule>());
        }
        needle = Tool<NeedleTool>(tools, "tool2");
        acne = Tool<RemoveAcneTool>(tools, "tool3");
        // Needle and acne tool share one container, so both work on the same two pustules.
        needle.collidersContainer = acne.collidersContainer = pustules;

        cleanser = Tool<FacialCleanserTool>(tools, "tool6");
        shower = Tool<ShowerTool>(tools, "tool1", true);
        // An empty group at the face that the foams are added to.
        cleanser.foamAddContainer = Group("foams", 0);
        cleanser.checkData = SceneBuilder.Add<ScribbleCheckData>(m_canvas);
        // Eight check points in two rows: x is i % 4 - 1.5, so from -1.5 to 1.5, and y is i / 4
        // with whole division, so 0 for the first four and 1 for the rest.
        for (int i = 0; i < 8; i++)
        {
            cleanser.checkData.checkPoints.Add(new Vector2(i % 4 - 1.5f, i / 4));
        }
        // Cleanser and shower refer to each other; the shower starts hidden, and the main test
        // expects it to show once the cleanser is done.
        cleanser.showerTool = shower.gameObject;
        shower.foamTools = new FoamToolNoHand[] { cleanser };
        shower.clearRadius = 0.3f;
        shower.gameObject.SetActive(false);
        spa.tool1 = shower;

        maskTool = Tool<FacialMaskTool>(tools, "tool5");
        maskTool.collidersContainer = Group("face", 3, Vector3.zero);
        maskTool.face = maskTool.collidersContainer.GetComponentsInChildren<Collider2D>()[0];
        cream = Tool<SpriteRubFadeTool>(tools, "tool4");
        cream.rubType = SpriteRubFadeTool.RubType.Cream;
        cream.rubCount = 5;
        cream.collidersContainer = Group("cream", 0.5f, new Vector3(-0.8f, 0.2f), new Vector3(0.8f, 0.2f));
        creams = cream.collidersContainer.GetComponentsInChildren<Collider2D>();

        // Placed under the canvas, not the tool plate, unlike the other tools.
        paint = Tool<FacePaintTool>(m_canvas, "paint");
        paint.collidersContainer = Area("paintArea", Corners);
        peel = Tool<CleanFacialMaskTool>(tools, "tool7");
        peel.collidersContainer = Area("peelArea", Grid);
        // Peel and paint share one painter, so the test can check that the peel removes what the
        // paint drew.
        peel.facePaintCanva = paint.paintCanva = SceneBuilder.Add<RenderTexturePainter>(m_canvas);
        peel.gameObject.SetActive(false);
        spa.tool7 = peel.gameObject;
        spa.facePaint = paint;
        foreach (BaseTool tool in new BaseTool[] { needle, acne, cleanser, shower, maskTool, cream, paint, peel })
        {
            SceneBuilder.Fill(tool);
        }
        SceneBuilder.Fill(spa);
        spa.characterEffect.autoShow = false;
        spa.role.skeletonAnimation = spa.girl;
    }

    // The mask panel prefab: a mask to pick and the OK that its pick shows.
    static void MaskPanel()
    {
        Resources.Register("Prefab/FacialMask", () =>
        {
            GameObject panel = new GameObject("FacialMask");
            FacialMask mask = SceneBuilder.Add<FacialMask>(panel.transform, "mask1");
            mask.gameObject.AddComponent<Toggle>();
            mask.url = "lipstick/lip_1.png";
            Button ok = SceneBuilder.Add<Button>(panel.transform, "ok");
            ok.gameObject.AddComponent<PaintMaskFinish>();
            // The OK starts at scale 0; in the main test, picking the mask brings it to 1.
            ok.transform.localScale = Vector3.zero;
            mask.Ok = ok.transform;
            return panel;
        });
    }

    void Open()
    {
        MapScenes.Register();
        Scenes.Prefab("Particle/1toolstar");
        Scenes.Prefab("Particle/particles_finishlevel");
        MaskPanel();
        SceneManager.Register("Level2_Spa", BuildSpa);
        SceneManager.LoadSceneAsync("Level2_Spa");
        EngineLoop.Step();
    }

    static Vector3[] Stay(Vector3 at, int frames)
    {
        // Stay(p, 3) is p three times, so the finger stays on p for three points of the drag.
        return Enumerable.Repeat(at, frames).ToArray();
    }

    static void Drag(BaseTool tool, params Vector3[][] parts)
    {
        // The pieces are joined in order into one continuous drag.
        TouchScreen.Drag(tool.gameObject, parts.SelectMany(p => p).ToArray());
    }

    static Vector3 At(Collider2D col)
    {
        return col.transform.position;
    }

    void Ready()
    {
        Open();
        Frames(8.5f);
    }

    [Fact]
    public void SpaFromIntroToMap()
    {
        Open();
        Frames(1);
        // Carriage returns are dropped so that the \n in the expected text matches whatever line
        // ending the log uses.
        Assert.Contains("girl plays animation lv2\n", Log.Replace("\r", ""));
        Assert.Equal("Oh, thank god. I really need to relax!", spa.text.text);
        Assert.Contains("plays Sound/LevelStory/Girl/1 - Oh, thank god", Log);
        Frames(7.5f);
        Assert.False(spa.text.gameObject.activeSelf);
        Assert.Equal(363, spa.toolsPlate.GetComponent<RectTransform>().anchoredPosition.x, 2);
        Assert.False(spa.toolsPlate.touchBlockLayer.gameObject.activeSelf);
        Assert.Equal(-0.56f, spa.character.transform.localPosition.x, 2);
        Assert.True(spa.backMap.gameObject.activeSelf);

        // Each hair is touched for one point, then the finger holds over the tray for 45 points so
        // the hair is dropped there.
        foreach (Collider2D hair in hairs)
        {
            Drag(brows, Stay(At(hair), 1), Stay(Tray, 45));
            Assert.False(hair.gameObject.activeSelf);
            Frames(1);
        }
        Assert.Contains("girl plays animation lv2_sad", Log);
        Assert.Contains("toolDone-------------------->tool\n", Log.Replace("\r", ""));

        Drag(needle, spots.Select(s => Stay(At(s), 1)).ToArray());
        Frames(1.6f);
        Assert.Contains("girl plays animation lv2_happy", Log);
        Drag(acne, spots.Select(s => Stay(At(s), 1)).ToArray());
        Frames(2);
        Assert.All(spots, s => Assert.Equal(Vector3.zero, s.transform.localScale));

        // The first three check points moved to the face are (-1.5, 1), (-0.5, 1) and (0.5, 1) in
        // world terms; three foams fill the slider.
        Vector3[] foams = cleanser.checkData.checkPoints.Take(3).Select(p => Face + (Vector3)p).ToArray();
        Drag(cleanser, foams.Select(p => Stay(p, 1)).ToArray());
        Assert.Equal(1, spa.slider.value);
        Frames(0.5f);
        Assert.False(cleanser.gameObject.activeSelf);
        Assert.True(shower.gameObject.activeSelf);
        // Washing two of the three foams leaves the slider at 2/3.
        Drag(shower, Stay(foams[0], 2), Stay(foams[1], 1));
        Assert.Equal(2 / 3f, spa.slider.value, 3);
        // The log length is kept so that Count only counts entries written after this point.
        int since = Log.Length;
        // The finger rests on the last foam after it is washed: the shower finishes once.
        Drag(shower, Stay(foams[2], 4));
        Frames(0.6f);
        Assert.Equal(0, cleanser.foamAddContainer.childCount);
        Assert.Equal(1, Count("plays Sound/UI/shiny", since));
        Assert.Equal(1, Count("plays animation lv2_happy", since));

        // Six points on each cream spot, more than the rub count of 5.
        Drag(cream, creams.Select(s => Stay(At(s), 6)).ToArray());
        Assert.Equal(0, creams[0].GetComponent<SpriteRenderer>().color.a);
        Frames(0.6f);

        // The mask drag sends the tool plate out to x -200 and brings up the mask panel.
        Drag(maskTool, Stay(Face, 2));
        Frames(3);
        Assert.Equal(-200, spa.toolsPlate.GetComponent<RectTransform>().anchoredPosition.x, 2);
        FacialMask mask = spa.secondTool.GetComponentsInChildren<FacialMask>()[0];
        TouchScreen.Tap(mask.gameObject);
        Frames(1);
        Assert.Equal(1, mask.Ok.localScale.x, 2);
        // Picking the mask makes its url the painter's source texture.
        Assert.Equal("lipstick/lip_1.png", paint.paintCanva.sourceTexture.name);
        Drag(paint, Corners.Select(p => Stay(Face + p, 1)).ToArray());
        Assert.Contains(Color.white, paint.paintCanva.pixels);
        Frames(2);
        TouchScreen.Tap(mask.Ok.gameObject);
        Frames(2);
        Assert.False(maskTool.gameObject.activeSelf);
        Assert.Equal(363, spa.toolsPlate.GetComponent<RectTransform>().anchoredPosition.x, 2);
        // Still level 1 before the peel; the peel takes it to 3.
        Assert.Equal(1, UnlockManager.instance.GetUnlockMapLevel());
        since = Log.Length;
        // Twelve grid points in one drag; the sound counts show that the peel ends only once.
        Drag(peel, Grid.Select(p => Stay(Face + p, 1)).ToArray());
        Assert.DoesNotContain(Color.white, paint.paintCanva.pixels);
        Frames(1);
        Assert.Equal(1, Count("plays Sound/Common/Nice", since));
        Assert.Equal(1, Count("plays Sound/UI/shiny", since));
        Assert.Equal(0, peel.freckle.color.a, 3);
        Assert.Equal(3, UnlockManager.instance.GetUnlockMapLevel());
        Assert.Equal(6, Count("toolDone", 0));
        Frames(5);
        Assert.Contains("AudioSource plays Sound/UI/magicfinish", Log);
        LoadsThrough("Map");
        Assert.DoesNotContain("Error", Log);
    }

    [Fact]
    public void AcneToolTakesOnlyBrokenAndInflamedPustules()
    {
        Ready();
        Collider2D spot = spots[0];
        Pustule pustule = spot.GetComponent<Pustule>();
        // Normal pustules ignore the acne tool. The needle breaks one, it turns inflamed about 1.5
        // seconds later, and only then does the acne tool make it disappear.
        Drag(acne, Stay(At(spot), 1));
        Assert.Equal(Pustule.PustuleType.Normal, pustule.pustuleType);
        Drag(needle, Stay(At(spot), 1));
        Assert.Equal(Pustule.PustuleType.Broken, pustule.pustuleType);
        Assert.Same(pustule.brokenSprite, spot.GetComponent<SpriteRenderer>().sprite);
        Drag(acne, Stay(At(spot), 1));
        Assert.Equal(Pustule.PustuleType.Broken, pustule.pustuleType);
        Frames(1.5f);
        Assert.Equal(Pustule.PustuleType.Inflamed, pustule.pustuleType);
        Assert.Same(pustule.inflamedSprite, spot.GetComponent<SpriteRenderer>().sprite);
        Drag(acne, Stay(At(spot), 1), Stay(At(spots[1]), 1));
        Assert.Equal(Pustule.PustuleType.Disappear, pustule.pustuleType);
        // The second pustule was never needled, so it stays Normal and the tool is not done.
        Assert.Equal(Pustule.PustuleType.Normal, spots[1].GetComponent<Pustule>().pustuleType);
        Frames(1.5f);
        Assert.DoesNotContain("toolDone", Log);
    }

    [Fact]
    public void EyebrowHairGoesBackWhenDroppedOffThePlate()
    {
        Ready();
        // Let go before the plate has slid in: it slides out and its show never ends.
        Drag(brows, Stay(At(hairs[0]), 1), Stay(new Vector3(4, -3, 0), 30));
        Assert.True(hairs[0].gameObject.activeSelf);
        Assert.True(hairs[0].enabled);
        Assert.Equal(CleanTool.CleanStep.CleanEnd, brows.cleanStep);
        Frames(1.2f);
        Assert.Equal(-9.89f, brows.plate.transform.position.x, 2);
        Assert.False(brows.plate.isShowEnd);
        // The tweezers' sprite returns to the default, and a second try at the same hair succeeds.
        Assert.Equal("tweezers", brows.tool_default_Image.sprite.name);
        Drag(brows, Stay(At(hairs[0]), 1), Stay(Tray, 45));
        Assert.False(hairs[0].gameObject.activeSelf);
        Frames(1);
        // One hair of two is not enough for toolDone.
        Assert.DoesNotContain("toolDone", Log);
    }

    [Fact]
    public void CleanserPutsOneFoamOnEachCheckPoint()
    {
        Ready();
        // a and b are check points 0 and 1 at the face; (-1, 0.5) from the face lies between check
        // points.
        Vector3 a = Face + new Vector3(-1.5f, 0), b = Face + new Vector3(-0.5f, 0);
        // Five points on a, three just beside it, one between check points, two on a again and one
        // on b: only a and b get a foam, one each.
        Drag(cleanser, Stay(a, 5), Stay(a + new Vector3(0.1f, 0.1f), 3), Stay(Face + new Vector3(-1, 0.5f), 1), Stay(a, 2), Stay(b, 1));
        Assert.Equal(2, cleanser.foamAddContainer.childCount);
        Assert.Equal(2, cleanser.foamsDictionary.Count);
        // That is two of the three foams the slider needs, so the cleanser stays and the shower
        // remains hidden.
        Assert.Equal(2 / 3f, spa.slider.value, 3);
        Frames(1);
        Assert.True(cleanser.gameObject.activeSelf);
        Assert.False(shower.gameObject.activeSelf);
    }
}
