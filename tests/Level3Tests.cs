/*
 * Level3_MakeUp is built in code inside Open. It has the contour and five brushes, each with its
 * own 3-by-3 area of 100 check points and its own painter, plus a second panel per brush holding
 * two options. Paint drags a tool over a run of its check points, and MakeUp paints a brush past
 * its coverage, picks an option and taps that brush's OK. The tests check when panels open and
 * tools finish, how the slider counts the contour's paint and wipe passes, and that the chosen
 * options land in GameManager for the dress-up scene to read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Level 3, the make-up: the intro, the contour's two passes, the five brushes with their option
/// panels, and the choices the later scenes read.
/// </summary>
public class Level3Tests : GameTest
{
    // The brushes in PaintType order: eye shadow, lipstick, eyeline, eyelash, blusher.
    static readonly string[] Names = { "tool2", "tool6", "tool3", "tool4", "tool5" };
    static readonly string[] Panels = { "EyeShadow", "LipStick", "EyeLine", "Mascara", "Blusher" };
    static readonly string[] Paths = { "eyeshadow/eyeshadow_", "lipstick/lip_", "eyeline/eyeline_", "eyelash/eyelash_", "blusher/blusher_" };
    // Points of 100 that first pass each brush's coverage: over 50, 93, 75, 80, 85 percent.
    static readonly int[] Needed = { 51, 94, 76, 81, 86 };

    MakeUpUI m_ui;
    ContourTool m_contour;
    /// <summary>
    /// Index i is the brush of PaintType i, as set in Open.
    /// </summary>
    BrushTool[] m_brushes = new BrushTool[5];
    Button[] m_oks;

    // Level3_MakeUp: every tool in the plate has its own face area (a collider with 100 check points
    // and the canvas it paints); the second panels hold two options each.
    void Open()
    {
        MapScenes.Register();
        MapScenes.FirstEnter(false);
        Scenes.Prefab("Particle/1toolstar");
        Scenes.Prefab("Particle/particles_finishlevel");
        Build(() =>
        {
            Transform canvas = SceneBuilder.Roots().transform;
            m_ui = LevelUI<MakeUpUI>(canvas);
            ToolsPlate plate = m_ui.toolsPlate;
            // The areas sit in a row 3 apart: the contour at x -7.5 and the brushes at -4.5, -1.5,
            // 1.5, 4.5 and 7.5, so the 3-wide areas never overlap.
            m_contour = Tool<ContourTool>(plate.transform, "tool", -7.5f);
            for (int i = 0; i < 5; i++)
            {
                m_brushes[i] = Tool<BrushTool>(plate.transform, Names[i], -4.5f + 3 * i);
                m_brushes[i].paintType = (PaintType)i;
            }
            m_ui.eyeShadow = m_brushes[0];
            m_ui.lipStick = m_brushes[1];
            m_ui.tool3 = m_brushes[2];
            m_ui.tool4 = m_brushes[3];
            m_ui.tool5 = m_brushes[4];
            m_ui.role = new GameObject("role").AddComponent<MakeUpNPC>();
            m_ui.role.eyeline = m_brushes[2];
            m_ui.role.eyelash = m_brushes[3];
            m_ui.role.blush = m_brushes[4];
            m_ui.secondTool = new GameObject("secondTool").AddComponent<SecondTools>();
            m_ui.secondTool.transform.SetParent(canvas, false);
            SceneBuilder.Fill(m_ui);
            // The OK buttons are not set by hand, so they are read only after SceneBuilder.Fill.
            m_oks = new[] { m_ui.eyeShadowOk, m_ui.lipstickOk, m_ui.eyelineOk, m_ui.eyelashOk, m_ui.blushOk };
            for (int i = 0; i < 5; i++)
            {
                Transform panel = new GameObject(Panels[i]).transform;
                panel.SetParent(m_ui.secondTool.transform, false);
                panel.gameObject.SetActive(false);
                // Options are numbered 1 and 2 and sit at child index k - 1, which Tap relies on.
                for (int k = 1; k <= 2; k++)
                {
                    GameObject option = new GameObject("option" + k);
                    option.transform.SetParent(panel, false);
                    option.AddComponent<Toggle>();
                    // Eye shadow and lipstick options carry an id, their texture url and the OK's
                    // transform; the other three get a ClickManager with an index and the OK
                    // object.
                    if (i == 0)
                    {
                        EyeShadowBrushTool shadow = option.AddComponent<EyeShadowBrushTool>();
                        shadow.id = k;
                        shadow.url = Paths[0] + k + ".png";
                        shadow.Ok = m_oks[0].transform;
                    }
                    else if (i == 1)
                    {
                        LipStickTool lips = option.AddComponent<LipStickTool>();
                        lips.id = k;
                        lips.url = Paths[1] + k + ".png";
                        lips.Ok = m_oks[1].transform;
                    }
                    else
                    {
                        ClickManager click = option.AddComponent<ClickManager>();
                        click.index = k;
                        click.Ok = m_oks[i].gameObject;
                    }
                }
            }
        });
    }

    /// <summary>
    /// The tool gets a UGUIDrag with a trigger point child. Its area is not under the plate but
    /// sits at world x, with a 3-by-3 collider and the painter.
    /// </summary>
    static T Tool<T>(Transform plate, string name, float x) where T : PainterTool
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(plate, false);
        UGUIDrag drag = go.AddComponent<UGUIDrag>();
        drag.triggerPos = new GameObject("triggerPos").transform;
        drag.triggerPos.SetParent(go.transform, false);
        T tool = go.AddComponent<T>();
        GameObject area = new GameObject(name + "Area");
        area.transform.position = new Vector3(x, 0, 0);
        area.AddComponent<Collider2D>().size = new Vector2(3, 3);
        for (int i = 0; i < 100; i++)
        {
            Transform point = new GameObject("point" + i).transform;
            point.SetParent(area.transform, false);
            // Ten by ten, 0.32 apart, from -1.44 to 1.44 in local x and y; rows fill from the
            // bottom, so point 13 is at (-0.48, -1.12).
            point.localPosition = new Vector3(i % 10 * 0.32f - 1.44f, i / 10 * 0.32f - 1.44f, 0);
        }
        tool.collidersContainer = area.transform;
        tool.paintCanva = area.AddComponent<RenderTexturePainter>();
        return SceneBuilder.Fill(tool);
    }

    // One drag of the tool over check points from..from+count-1 of its area.
    static void Paint(PainterTool tool, int from, int count)
    {
        Vector3[] points = new Vector3[count];
        for (int i = 0; i < count; i++)
        {
            // Children come back in creation order, so from + count must stay within 100.
            points[i] = tool.collidersContainer.GetChild(from + i).position;
        }
        TouchScreen.Drag(tool.gameObject, points);
    }

    Transform Panel(int brush)
    {
        return m_ui.secondTool.transform.Find(Panels[brush]);
    }

    void Tap(int brush, int option)
    {
        // option is 1-based.
        TouchScreen.Tap(Panel(brush).GetChild(option - 1).gameObject);
    }

    // Paints the brush past its coverage, picks the option and taps OK.
    void MakeUp(int brush, int option)
    {
        Paint(m_brushes[brush], 0, Needed[brush]);
        // Two seconds for the panel to open before the option is tapped.
        Frames(2f);
        Tap(brush, option);
        TouchScreen.Tap(m_oks[brush].gameObject);
        Frames(1.5f);
    }

    static Color PixelAt(RenderTexturePainter canvas, Vector3 world)
    {
        // The point goes into the painter's local space, is scaled to pixels, then is shifted so
        // the painter's center is the middle of the texture. Pixels are stored row by row, so the
        // index is row * width + column. A point on the painter's own position maps to row height
        // / 2, column width / 2.
        Vector3 p = canvas.transform.InverseTransformPoint(world) * canvas.pixelsPerUnit;
        return canvas.pixels[(int)(p.y + canvas.height / 2f) * canvas.width + (int)(p.x + canvas.width / 2f)];
    }

    [Fact]
    public void IntroThenEveryToolThenTheMap()
    {
        Open();
        Frames(0.9f);
        Assert.Equal("Eh... Is it eyeshadow?", m_ui.text.text);
        Assert.Contains("plays Sound/LevelStory/Girl/1 - Eh… Is it eyeshadow", Log);
        Frames(1.6f);
        Assert.Equal("Boo… It’s a bronzer…", m_ui.text.text);
        Assert.Contains("plays Sound/LevelStory/Boy/1 - Boo… It’s a bronzer…", Log);
        Assert.False(m_ui.backMap.gameObject.activeSelf);
        Frames(6.5f);
        Assert.False(m_ui.text.gameObject.activeSelf);
        Assert.True(m_ui.backMap.gameObject.activeSelf);
        Assert.Equal(363f, m_ui.toolsPlate.GetComponent<RectTransform>().anchoredPosition.x, 1);
        Assert.Equal(0.77f, m_ui.role.transform.localPosition.x, 2);
        // The contour takes two passes of 85 points: the first paints and the second wipes.
        Paint(m_contour, 0, 85);
        Paint(m_contour, 0, 85);
        Assert.True(m_ui.isToolFinished("tool"));
        // Not in the panels' order: each OK must put away only the panel it closes.
        foreach (int i in new[] { 2, 3, 4, 0, 1 })
        {
            MakeUp(i, 2);
            Assert.True(m_ui.isToolFinished(Names[i]));
        }
        Assert.Equal(4, UnlockManager.instance.GetUnlockMapLevel());
        // A finished brush no longer moves when dragged.
        Vector3 rest = m_brushes[0].transform.localPosition;
        Paint(m_brushes[0], 0, 2);
        Assert.Equal(rest, m_brushes[0].transform.localPosition);
        Frames(1f);
        Assert.Contains("plays Sound/UI/magicfinish", Log);
        Frames(3f);
        LoadsThrough("Map");
    }

    [Fact]
    public void EachBrushOpensItsPanelOnlyPastItsOwnCoverage()
    {
        Open();
        Frames(9f);
        for (int i = 0; i < 5; i++)
        {
            // One point short leaves the panel shut and the slider at that share of 100, e.g. 0.93
            // for the lipstick. The next point opens the panel and fills the slider, yet the brush
            // is not finished until its OK is tapped.
            Paint(m_brushes[i], 0, Needed[i] - 1);
            Assert.False(Panel(i).gameObject.activeSelf, Panels[i]);
            Assert.Equal((Needed[i] - 1) / 100f, m_ui.slider.value, 3);
            Paint(m_brushes[i], Needed[i] - 1, 1);
            Assert.True(Panel(i).gameObject.activeSelf, Panels[i]);
            Assert.Equal(1f, m_ui.slider.value);
            Assert.Equal((PaintType)i, m_ui.type);
            Assert.False(m_ui.isToolFinished(Names[i]));
        }
        Assert.Contains("plays Sound/Lv3/2 - You know what I want", Log);
        Assert.Contains("plays Sound/Lv3/1- Oh, you're so sexy", Log);
    }

    [Fact]
    public void ContourPaintsThenWipesWithTheSliderOverBothPasses()
    {
        Open();
        Frames(9f);
        RenderTexturePainter canvas = m_contour.paintCanva;
        Vector3 first = m_contour.collidersContainer.GetChild(0).position;
        // 84 points paint, and the slider counts over both passes, 84 / 200 = 0.42; the 85th point
        // switches the painter to erase.
        Paint(m_contour, 0, 84);
        Assert.False(canvas.isErase);
        Assert.Equal(84 / 200f, m_ui.slider.value, 3);
        Assert.NotEqual(Color.clear, PixelAt(canvas, first));
        Paint(m_contour, 84, 1);
        Assert.True(canvas.isErase);
        Assert.Equal(85 / 200f, m_ui.slider.value, 3);
        // The second pass wipes from the first point and clears its pixel; 169 / 200 is still
        // short of done.
        Paint(m_contour, 0, 84);
        Assert.Equal(Color.clear, PixelAt(canvas, first));
        Assert.Equal(169 / 200f, m_ui.slider.value, 3);
        Assert.False(m_ui.isToolFinished("tool"));
        Assert.True(m_contour.dirty.activeSelf);
        int since = Log.Length;
        // The 85th point of the wipe finishes the contour and hides the dirt and the slider; the
        // shiny sound follows once.
        Paint(m_contour, 84, 1);
        Assert.True(m_ui.isToolFinished("tool"));
        Assert.False(m_contour.dirty.activeSelf);
        Assert.False(m_ui.slider.gameObject.activeSelf);
        Assert.Contains("plays Sound/Common/perfect", Log);
        Frames(1f);
        Assert.Equal(1, Count("plays Sound/UI/shiny", since));
        Vector3 rest = m_contour.transform.localPosition;
        // A finished contour no longer moves when dragged.
        Paint(m_contour, 0, 3);
        Assert.Equal(rest, m_contour.transform.localPosition);
    }

    [Fact]
    public void ChosenMakeUpIsWhatTheLaterScenesRead()
    {
        Open();
        Frames(9f);
        // The chosen option for each brush, in Names order.
        int[] pick = { 2, 1, 1, 2, 1 };
        for (int i = 0; i < 5; i++)
        {
            Paint(m_brushes[i], 0, Needed[i]);
            Frames(2f);
            // The other option on, the chosen one, then the other off again: the choice stays.
            Tap(i, 3 - pick[i]);
            Tap(i, pick[i]);
            Tap(i, 3 - pick[i]);
            Assert.Equal(Paths[i] + pick[i] + ".png", m_brushes[i].paintCanva.sourceTexture.name);
            TouchScreen.Tap(m_oks[i].gameObject);
            Frames(1.5f);
        }
        GameManager game = Singleton<GameManager>.Instance;
        // GameManager keeps each pick as an index, in brush order.
        Assert.Equal(pick, new[] { game.eyeShadowIndex, game.lipStickIndex, game.eyelineInex, game.eyelashIndex, game.blusherIndex });
        DressManager dress = null;
        // Level4_DressUp is registered with a builder that only adds a DressManager, so the test
        // can read what that manager shows.
        SceneManager.Register("Level4_DressUp", () => dress = SceneBuilder.Add<DressManager>(SceneBuilder.Roots().transform));
        SceneManager.LoadSceneAsync("Level4_DressUp");
        Frames(0.1f);
        SpriteRenderer[] shown = { dress.eyeShadow, dress.mouth, dress.eyeline, dress.eyelash, dress.bluser };
        for (int i = 0; i < 5; i++)
        {
            // Each sprite's texture has the same path as the chosen option's url.
            Assert.Equal(Paths[i] + pick[i] + ".png", shown[i].sprite.texture.name);
        }
    }
}
