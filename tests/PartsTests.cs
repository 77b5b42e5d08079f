/*
 * Drives single game components through timed frames and checks their positions, scales, colours,
 * log lines and lifetimes against worked values. Each test builds its objects inside Build, then
 * advances time with Frames in slices placed just before and after a timed step, so two
 * neighbouring assertions pin when an effect starts or ends. Child places a new component's object
 * at a world point, and Near and At compare floats within a tolerance, because tweened values
 * rarely land on exact numbers.
 */
using Bones2D;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PartsTests : GameTest
{
    /// <summary>
    /// Adds a T on a new object named name under parent and sets its world position with z at 0,
    /// giving each part a known starting point.
    /// </summary>
    static T Child<T>(Transform parent, string name, float x = 0, float y = 0) where T : Component
    {
        T c = SceneBuilder.Add<T>(parent, name);
        c.transform.position = new Vector3(x, y, 0);
        return c;
    }

    /// <summary>
    /// Passes when actual lies in the closed range expected ± within; the default 0.01 absorbs
    /// rounding in tweened positions and scales.
    /// </summary>
    static void Near(float expected, float actual, float within = 0.01f)
    {
        Assert.InRange(actual, expected - within, expected + within);
    }

    /// <summary>
    /// Checks only x and y of the world position, with Near's default tolerance; z is ignored.
    /// </summary>
    static void At(float x, float y, Transform t)
    {
        Near(x, t.position.x);
        Near(y, t.position.y);
    }

    [Fact]
    public void AutoDestroyWaitsLingersForParticlesAndResetPostpones()
    {
        AutoDestroy plain = null, fx = null;
        Build(() =>
        {
            plain = new GameObject("plain").AddComponent<AutoDestroy>();
            fx = new GameObject("fx").AddComponent<AutoDestroy>();
            plain.delay = fx.delay = 1;
            fx.gameObject.AddComponent<ParticleSystem>().Play();
        });
        Frames(0.6f);
        // Reset at 0.6 s restarts plain's 1 s countdown, so plain still exists at 1.2 s and is
        // gone by 1.75 s, which is 1.15 s after the reset.
        plain.Reset();
        Frames(0.6f);
        Assert.True(plain && fx && !fx.GetComponent<ParticleSystem>().isPlaying);
        Frames(0.55f);
        Assert.False(plain);
        // fx's particles have stopped by 1.2 s, yet fx survives to 3.35 s and is gone by 3.65 s,
        // so an object with a particle system outlives its plain delay.
        Frames(1.6f);
        Assert.True(fx);
        Frames(0.3f);
        Assert.False(fx);
    }

    [Fact]
    public void AlertWindowShowsItsTextAndClosesAfterItsTime()
    {
        Scenes.Window<AlertWindow>("Alert");
        Build(() => SceneBuilder.Roots());
        AlertWindow alert = Singleton<PopWindowMgr>.Instance.Open<AlertWindow>("Alert", WindowAnimationType.ScaleFromCenter);
        alert.SetText("Saved");
        // The alert still holds its text at 1.1 s and is destroyed by 1.6 s, so its close time
        // falls between those two points.
        Frames(1.1f);
        Assert.Equal("Saved", alert.msgText.text);
        Frames(0.5f);
        Assert.False(alert);
    }

    [Fact]
    public void SceneLoading2ShowsLoadsFadesAndRemovesItself()
    {
        SceneManager.Register("Next", () => new GameObject("next"));
        SceneLoading2 loading = null;
        Build(() =>
        {
            loading = SceneBuilder.Fill(new GameObject("loading").AddComponent<SceneLoading2>());
            loading.delay = 0.5f;
            loading.nextScene = "Next";
            loading.isAutoLoad = true;
        });
        string events = "";
        loading.OnLoadStart += () => events += "start ";
        loading.OnLoading += () => events += "loading ";
        loading.OnLoadEnd += () => events += "end ";
        loading.OnRemoved += () => events += "removed";
        Frames(0.1f);
        // ShowLoading starts at 0.1 s; the group is still transparent 0.3 s later and fully shown
        // with its content active 0.6 s later, and by 3.8 s after the start Next is the active
        // scene while the loading object remains.
        loading.StartCoroutine(loading.ShowLoading());
        Frames(0.3f);
        Assert.Equal(0, loading.group.alpha);
        Frames(0.3f);
        Assert.True(loading.group.alpha == 1 && loading.loadingContent.gameObject.activeSelf);
        Frames(3.2f);
        Assert.Equal("Next", SceneManager.GetActiveScene().name);
        Assert.True(loading);
        Frames(0.9f);
        // The loading object is removed within a further 0.9 s, and the string equality proves the
        // four events fired once each in this order.
        Assert.False(loading);
        Assert.Equal("start loading end removed", events);
    }

    [Fact]
    public void DrawToolPaintsItsPathChangesColourAndErases()
    {
        RenderTexturePainter painter = null;
        DrawTool pen = null;
        Build(() =>
        {
            SceneBuilder.Roots();
            painter = new GameObject("painter").AddComponent<RenderTexturePainter>();
            pen = new GameObject("pen").AddComponent<DrawTool>();
            pen.PainterCanvas = painter;
            pen.PenColor = Color.red;
            pen.PenScale = 0.5f;
            pen.AutoDraw = true;
            pen.transform.position = new Vector3(-1, 0, 3);
        });
        // 50 px a unit from the centre.
        System.Func<float, float, Color> px = (x, y) => painter.pixels[(int)(128 + 50 * y) * 256 + (int)(128 + 50 * x)];
        // The pen slides from x -1 to 1 at z 3 in 0.5 s, painting a red stroke along y 0.
        pen.transform.DOMoveX(1, 0.5f);
        Frames(0.6f);
        // px(0.9, 0) reads row 128, column 173, index 128 * 256 + 173 = 32941; px(0, 0.3) reads
        // row 143, above the stroke, so it stays clear.
        Assert.Equal(Color.red, px(0.9f, 0));
        Assert.Equal(Color.clear, px(0, 0.3f));
        pen.ChangeColor(Color.blue);
        pen.transform.DOMove(new Vector3(1, 1, 0), 0.5f);
        Frames(0.6f);
        Assert.Equal(Color.blue, px(1, 0.5f));
        pen.SetErase(true);
        // Erase mode sets the painter's brush scale to 5, ten times the pen's 0.5, and jumping the
        // pen to the origin clears the red pixel at (0.9, 0) within 0.1 s.
        Assert.Equal(5f, painter.brushScale);
        pen.transform.position = new Vector3(0, 0, 0);
        Frames(0.1f);
        Assert.Equal(Color.clear, px(0.9f, 0));
        pen.SetErase(false);
        // Leaving erase mode puts back the pen's own scale of 0.5 and clears the painter's erase
        // flag.
        Assert.True(painter.brushScale == 0.5f && !painter.isErase);
    }

    [Fact]
    public void ButtonBarSwitchesSoundOpensShopAndQuits()
    {
        Scenes.Window<StoreManager>("Store");
        PublicBtnListController bar = null;
        Toggle sound = null;
        Build(() =>
        {
            bar = SceneBuilder.Add<PublicBtnListController>(SceneBuilder.Roots().transform);
            sound = Child<Toggle>(bar.transform, "btn_sound");
            Child<Image>(bar.transform, "btn_shop");
            Child<Image>(bar.transform, "btn_home");
        });
        int quits = 0;
        bar.OnQuit += () => quits++;
        Frames(0.1f);
        // The toggle reads on when sound is off: after the first tap GameData still has audio on
        // at 0.4 s, and only at 0.6 s is the listener volume 0 and the AudioOn pref saved as 0.
        Assert.False(sound.isOn);
        TouchScreen.Tap(sound.gameObject);
        Assert.True(sound.isOn);
        Frames(0.4f);
        Assert.True(GameData.Instance.AudioOn);
        Frames(0.2f);
        Assert.True(AudioListener.volume == 0 && PlayerPrefs.GetInt("AudioOn", 1) == 0);
        // Tapping back turns audio on within 0.1 s, restores volume 1 and plays the button clip.
        TouchScreen.Tap(sound.gameObject);
        Frames(0.1f);
        Assert.True(GameData.Instance.AudioOn && AudioListener.volume == 1 && Log.Contains("plays Sound/UI/button36"));
        // Off and on again at once: the pending switch-off is dropped.
        TouchScreen.Tap(sound.gameObject);
        TouchScreen.Tap(sound.gameObject);
        // At 0.7 s, past the 0.6 s switch-off point, audio is still on and the toggle is off
        // again.
        Frames(0.7f);
        Assert.True(GameData.Instance.AudioOn && !sound.isOn);
        // The home button raises OnQuit once; the shop button opens a StoreManager under the root
        // Canvas.
        TouchScreen.Tap(bar.transform.Find("btn_home").gameObject);
        Assert.Equal(1, quits);
        TouchScreen.Tap(bar.transform.Find("btn_shop").gameObject);
        Assert.NotNull(GameObject.Find("/Canvas").GetComponentInChildren<StoreManager>());
    }

    [Fact]
    public void AnimEventParsesNameParamAndSound()
    {
        AnimEvent anim = new GameObject("girl").AddComponent<AnimEvent>();
        EventData got = null;
        anim.onDragonBoneEvent += d => got = d;
        // The string parameter splits on '$' into event name, string parameter and sound, a fourth
        // part is ignored, and the int and float parameters pass through unchanged.
        anim.OnAnimEvent(new AnimationEvent { stringParameter = "kiss$boy$Sound/kiss$x", intParameter = 2, floatParameter = 0.5f });
        Assert.Equal("kiss boy Sound/kiss 2 0.5", string.Join(" ", got.eventName, got.stringParam, got.sound, got.intParam, got.floatParam));
        // An empty middle part gives a null string parameter, and an event with no string at all
        // gives a null name.
        anim.OnAnimEvent(new AnimationEvent { stringParameter = "jump$$Sound/jump" });
        Assert.True(got.eventName == "jump" && got.stringParam == null && got.sound == "Sound/jump");
        anim.OnAnimEvent(new AnimationEvent());
        Assert.Null(got.eventName);
    }

    [Fact]
    public void CharacterConfigsSlotNameByDecorationRange()
    {
        string slots = "";
        foreach (int id in new[] { 0, 17, 18, 19, 20, 21, 22, 40 })
        {
            // Substring(11) drops the leading "decoration_", so the expected "22336677" pairs ids
            // 0 and 17 with 2, 18 and 19 with 3, 20 and 21 with 6, and 22 and 40 with 7.
            slots += CharacterConfigs.getSlotName(CharacterConfigs.WearType.Decoration, id).Substring(11);
        }
        Assert.Equal("22336677", slots);
        for (int t = 0; t < 4; t++)
        {
            // For id 1, wear types 0 to 3 give an empty name, hat_1, cloth_1 and decoration_2, so
            // a decoration's suffix is not the id itself.
            Assert.Equal(new[] { "", "hat_1", "cloth_1", "decoration_2" }[t], CharacterConfigs.getSlotName((CharacterConfigs.WearType)t, 1));
        }
    }

    [Fact]
    public void ToolTipsFaceTheirTargetByScreenSide()
    {
        Resources.Register("Tip", () => new GameObject("tip").AddComponent<ToolTips>().gameObject);
        Build(() =>
        {
            SceneBuilder.Roots();
            // Indicators takes its tips prefab from the Tip resource; each showIndicator call adds
            // a child named by its second argument, which Find looks up below.
            new GameObject("indicators").AddComponent<Indicators>().tipsPrefab = Resources.Load<GameObject>("Tip").GetComponent<ToolTips>();
        });
        // Screen centre is (0, 0); each arrow sits 0.1 outside its target, facing it.
        float[,] cases = { { -2, 0, 90 }, { -2, 2, 45 }, { -2, -2, 135 }, { 2, 0, 270 }, { 2, 2, 315 }, { 2, -2, 225 } };
        for (int i = 0; i < 6; i++)
        {
            Indicators.Instance.showIndicator(new Vector3(cases[i, 0], cases[i, 1], 0), "col" + i);
            Transform tip = Indicators.Instance.transform.Find("col" + i);
            Near(cases[i, 2], tip.eulerAngles.z, 0.1f);
            // Each arrow sits at its target scaled by 1.05: (-2, 2) gives (-2.1, 2.1), and the
            // angle turns it toward the centre, 90 on the left and 270 on the right.
            At(cases[i, 0] * 1.05f, cases[i, 1] * 1.05f, tip);
        }
        Transform first = Indicators.Instance.transform.Find("col0");
        Frames(0.25f);
        // After 0.25 s the first arrow has moved out to -2.2, and after 0.5 s it is back at -2.1.
        At(-2.2f, 0, first);
        Frames(0.25f);
        At(-2.1f, 0, first);
    }

    [Fact]
    public void UIEffectsAppearAndLeaveByTheirPoints()
    {
        UIEffect left = null, up = null, center = null;
        Build(() =>
        {
            Transform canvas = SceneBuilder.Roots().transform;
            Transform scaled = new GameObject("scaled").transform;
            scaled.localScale = new Vector3(2, 2, 1);
            left = Effect(canvas, "left", 1, 1, UIEffect.AppearDirection.Left, UIEffect.TargetType.CURRENT);
            up = Effect(scaled, "up", 0, 0, UIEffect.AppearDirection.Up, UIEffect.TargetType.TOP);
            up.targetOffset = new Vector2(0.5f, -1);
            up.disAppearType = UIEffect.DisAppearType.OppositeAppearPoint;
            center = Effect(canvas, "center", 3, 3, UIEffect.AppearDirection.Center, UIEffect.TargetType.RIGHT);
            center.disAppearType = UIEffect.DisAppearType.None;
        });
        // At 0.1 s each effect is still inside its 0.2 s delay, at its start point: left sits 2 to
        // the left of its target (1, 1) and center starts at the screen centre.
        Frames(0.1f);
        At(-1, 1, left.transform);
        // Screen top is y 5; the offset is scaled by the parent.
        At(1, 5, up.transform);
        At(0, 0, center.transform);
        Frames(0.7f);
        At(1, 1, left.transform);
        At(1, 3, up.transform);
        // center's RIGHT target is x 5 * 1280 / 720, about 8.89, on y 0.
        At(5 * 1280f / 720, 0, center.transform);
        global::Effect.DisAppearUI();
        Frames(0.55f);
        // After DisAppearUI, left goes back to its start point and is deactivated, up with
        // OppositeAppearPoint ends 2 below its target at (1, 1), and center with None stays at the
        // right edge.
        At(-1, 1, left.transform);
        Assert.False(left.gameObject.activeSelf);
        At(1, 1, up.transform);
        At(5 * 1280f / 720, 0, center.transform);
    }

    /// <summary>
    /// All effects built here share an appear offset of 2 and a 0.2 s delay, and each moves its own
    /// transform.
    /// </summary>
    static UIEffect Effect(Transform parent, string name, float x, float y, UIEffect.AppearDirection from, UIEffect.TargetType to)
    {
        UIEffect e = Child<UIEffect>(parent, name, x, y);
        e.effectTarget = e.transform;
        e.appearDirection = from;
        e.targetType = to;
        e.appearOffset = 2;
        e.delay = 0.2f;
        return e;
    }

    [Fact]
    public void ScenePartsPlayTheirAnimationOrPlacement()
    {
        Resources.Register("Prefab/FingerTips", () => new GameObject("finger").AddComponent<FingerTool>().gameObject);
        Screen.height = 960;
        Transform none = null, star = null, tool = null, ui = null, button = null;
        ViewEffect view = null;
        ScrollViewAniamtion scroll = null;
        Build(() =>
        {
            Transform canvas = SceneBuilder.Roots().transform;
            none = Child<SpeakerAndLight>(canvas, "none").transform;
            for (int i = 1; i < 3; i++)
            {
                SpeakerAndLight sl = Child<SpeakerAndLight>(canvas, "sl" + i);
                sl.animationType = (SpeakerAndLight.AnimationType)i;
                sl.gameObject.AddComponent<SkeletonAnimation>();
            }
            star = Child<ClothStar>(canvas, "star").transform;
            tool = Child<ToolScale>(canvas, "tool").transform;
            ui = Child<GameUIManager>(canvas, "ui").transform;
            ui.GetComponent<GameUIManager>().canvas.referenceResolution = new Vector2(1920, 1080);
            button = Child<UIButton>(canvas, "button").transform;
            button.localScale = new Vector3(2, 2, 1);
            // Under a parent away from the origin, the view still lands where it was placed.
            Transform offset = Child<CanvasGroup>(canvas, "offset", 3, 0).transform;
            view = Child<ViewEffect>(offset, "view", 4, 1);
            view.effectTarget = view.transform;
            scroll = Child<ScrollViewAniamtion>(canvas, "scroll");
            scroll.content.anchoredPosition = new Vector2(-500, 0);
        });
        Frames(0.02f);
        // A SpeakerAndLight left at type 0 hides itself, while types 1 and 2 loop the SoundBox and
        // light animations on their skeletons.
        Assert.False(none.gameObject.activeSelf);
        Assert.Contains("sl1 plays animation SoundBox (loop)", Log);
        Assert.Contains("sl2 plays animation light (loop)", Log);
        Assert.True(star.localScale == Vector3.zero && button.localScale == Vector3.zero);
        Near(0.75f, ui.localScale.x);
        // The view starts 9 above its placed world point (4, 1), even though its parent sits at
        // (3, 0).
        At(4, 10, view.transform);
        Frames(0.65f);
        Near(0.5f, star.localScale.x, 0.1f);
        Near(1.13f, tool.localScale.x, 0.03f);
        UIButton.ShowUIButton();
        view.show();
        scroll.secondTools.popTools();
        Frames(0.5f);
        // ShowUIButton grows the button past its own scale of 2 to 2.4 at 0.5 s, and it settles
        // back at 2 by 0.8 s.
        Near(2.4f, button.localScale.x);
        Frames(0.3f);
        Near(2, button.localScale.x);
        At(4, 1, view.transform);
        // popTools leaves the content at -500 for at least 0.8 s, and it reaches 0 by 4.3 s after
        // the call.
        Assert.Equal(-500, scroll.content.anchoredPosition.x);
        Frames(1.4f);
        // The tool's scale, about 1.13 at 0.67 s, is back at 1 by 2.47 s.
        Near(1, tool.localScale.x);
        Frames(2.1f);
        Near(0, scroll.content.anchoredPosition.x);
        view.disAppear();
        Frames(0.35f);
        // disAppear destroys the view within 0.35 s.
        Assert.False(view);
        FingerTool finger = FingerTool.Create();
        finger.ShowTips(new Vector3(0, 0, 0), new Vector3(2, 1, 0), 0.5f, 2);
        Frames(1.02f);
        // 1.02 s after ShowTips the finger rests at the second point (2, 1) and is hidden.
        At(2, 1, finger.transform);
        Assert.False(finger.gameObject.activeSelf);
    }
}
