using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void FirstLaunchCountsToHundredAndOpensHome()
    {
        Scenes.Register();
        SceneManager.LoadSceneAsync("Loading");
        // At 3.9 s the count reads in the nineties and home is not open; at 4.1 s it is, so the
        // switch falls between the two.
        Frames(3.9f);
        Assert.StartsWith("Loading...9", Scenes.LoadingText.text);
        Assert.NotEqual("HomePage", SceneManager.GetActiveScene().name);
        Frames(0.2f);
        Assert.Equal("HomePage", SceneManager.GetActiveScene().name);
        Assert.Contains("comb1.0_home", Log);
    }
}

public class HomeTests : GameTest
{
    /// <summary>
    /// 4.1 s is the span the launch test shows is enough to reach the home page.
    /// </summary>
    static HomePage Launch()
    {
        MapScenes.Register();
        SceneManager.LoadSceneAsync("Loading");
        Frames(4.1f);
        return HomePage._instance;
    }

    [Fact]
    public void ButtonsWorkAfterTheLogoAndPlayGoesToTheStory()
    {
        HomePage home = Launch();
        Assert.Contains("AudioSource plays bgMusic (loop)", Log);
        Assert.Contains("[Ads] ShowAd Bottom", Log);
        // The logo object is hidden at 1.8 s and shown again by 3.6 s.
        Frames(1.8f);
        Assert.False(home.logoAnim.gameObject.activeSelf);
        Frames(1.8f);
        Assert.True(home.logoAnim.gameObject.activeSelf);
        // A tap right away opens nothing; after 0.5 s more the same tap opens the privacy page.
        TouchScreen.Tap(home.privacyBtn.gameObject);
        Assert.DoesNotContain("would open", Log);
        Frames(0.5f);
        TouchScreen.Tap(home.privacyBtn.gameObject);
        Assert.Contains("Application would open http://www.privacy-site.example/privacy-policy/", Log);
        // The rate window hides the more-games button; closing it brings the button back within
        // the 0.4 s waits.
        TouchScreen.Tap(home.rateUs.gameObject);
        Assert.False(home.moreGame.gameObject.activeSelf);
        Frames(0.4f);
        TouchScreen.Tap(MapScenes.Shown<RateUS>().close.gameObject);
        Frames(0.4f);
        Assert.True(home.moreGame.gameObject.activeSelf);
        TouchScreen.Tap(home.store.gameObject);
        Assert.NotNull(MapScenes.Shown<StoreManager>());
        // After Play the voice and a particle effect appear; the scene is still home at 1.9 s and
        // is Loading by 2.1 s, which then opens the story.
        TouchScreen.Tap(home.playBtn.gameObject);
        Frames(0.2f);
        Assert.Contains("AudioSource plays Sound/UI/let's play", Log);
        Assert.NotNull(MapScenes.Shown<ParticleSystem>());
        Frames(1.7f);
        Assert.Equal("HomePage", SceneManager.GetActiveScene().name);
        Frames(0.2f);
        LoadsThrough("StoryPage");
    }

    [Fact]
    public void ResetFromHomeTakesProgressBackToLevelOne()
    {
        // Six levels are set as done before launch so the reset has progress to undo.
        Singleton<GameManager>.Instance.SetMaxLevel(6);
        HomePage home = Launch();
        Frames(4.5f);
        TouchScreen.Tap(home.reset.gameObject);
        Frames(0.4f);
        // Answering no only closes the window; level six stays unlocked.
        TouchScreen.Tap(MapScenes.Shown<BackWindow>().no.gameObject);
        Frames(0.4f);
        Assert.Null(MapScenes.Shown<BackWindow>());
        Assert.Equal(6, UnlockManager.instance.GetUnlockMapLevel());
        TouchScreen.Tap(home.reset.gameObject);
        Frames(0.4f);
        BackWindow back = MapScenes.Shown<BackWindow>();
        // The resetGameBg background shows the window was opened for the reset.
        Assert.Same(back.resetGameBg, back.bg.sprite);
        // Yes acts with no frames run: unlocked level and available id go back to 1, the finished
        // flag clears and no level is marked clicked.
        TouchScreen.Tap(back.yes.gameObject);
        Assert.Equal(1, UnlockManager.instance.GetUnlockMapLevel());
        Assert.Equal(1, GameData.Instance.MaxAvailableId);
        Assert.False(Singleton<GameManager>.Instance.gameFinish);
        Assert.DoesNotContain(true, Singleton<GameManager>.Instance.levelClick);
    }
}

public class StoryTests : GameTest
{
    /// <summary>
    /// Opens the story page directly with FirstEnter(false) and runs one engine step so
    /// MapScenes.Story is set.
    /// </summary>
    static StoryUIController Open()
    {
        MapScenes.Register();
        MapScenes.FirstEnter(false);
        SceneManager.LoadSceneAsync("StoryPage");
        EngineLoop.Step();
        return MapScenes.Story;
    }

    [Fact]
    public void LinesComeWithTheirVoicesThenTheMap()
    {
        // Each clip name is paired with its wait in seconds since the previous clip; the first
        // plays 0.9 s after opening.
        string[] voices = { "Adam/1 ", "Zoey/1 ", "Adam/2 ", "Zoey/2 ", "Zoey/3 ", "Adam/3 ", "Adam/4 ", "Zoey/4 ", "Adam/5 ", "Adam/6 ", "Adam/7 ", "Zoey/5 ", "Adam/8 ", "Zoey/6 ", "Zoey/7 ", "Adam/9 ", "Adam/10 " };
        float[] waits = { 0.9f, 4.2f, 2.05f, 2.7f, 3.5f, 2.1f, 4f, 4.4f, 4.1f, 3.3f, 1.8f, 1.1f, 4.5f, 2.3f, 2.9f, 3.1f, 2.1f };
        StoryUIController story = Open();
        // due adds up the waits from start, so the checks do not drift with frame steps.
        float start = Time.time, due = start;
        List<string> lines = new List<string>();
        for (int i = 0; i < voices.Length; i++)
        {
            due += waits[i];
            int seen = Log.Length;
            // Runs to 0.05 s before the clip is due and finds it unplayed, then 0.1 s on finds it
            // played; e.g. the second clip is due 0.9 + 4.2 = 5.1 s in, checked at 5.05 and 5.15
            // s. seen keeps earlier log text out of the match.
            Frames(due - Time.time - 0.05f);
            Assert.DoesNotContain(voices[i], Log.Substring(seen));
            Frames(0.1f);
            Assert.Contains("plays Sound/OpenStory/" + voices[i], Log.Substring(seen));
            // Each voice comes with a text line not shown before.
            Assert.DoesNotContain(story.text.text, lines);
            lines.Add(story.text.text);
        }
        Assert.Equal("I have a plan.", story.text.text);
        Assert.Equal(Vector3.one, story.skipBtn.transform.localScale);
        // The story scene holds 1.9 s past the last voice and has moved to Loading by 2.1 s.
        Frames(due + 1.9f - Time.time);
        Assert.Equal("StoryPage", SceneManager.GetActiveScene().name);
        Frames(0.2f);
        LoadsThrough("Map");
    }

    [Fact]
    public void SkipStopsTheVoiceAndGoesToTheMap()
    {
        StoryUIController story = Open();
        Frames(1.1f);
        // A skip at 1.1 s, just after the first voice, must leave none of the audio manager's
        // sources playing.
        TouchScreen.Tap(story.skipBtn.gameObject);
        Assert.DoesNotContain(AudioManager.Instance.gameObject.GetComponentsInChildren<AudioSource>(), s => s.isPlaying);
        Frames(0.1f);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.Equal("Map", LoadingManager.SCENE_NAME);
    }
}

public class MapTests : GameTest
{
    public MapTests()
    {
        // Sets MapManager's private static Count to 0, so visits counted in one test do not carry
        // into the next.
        typeof(MapManager).GetField("Count", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        MapScenes.Register();
    }

    // Levels up to done finished, then the map through the Loading scene.
    static MapManager OpenMap(int done)
    {
        // With done at 0 no progress is set, leaving no level finished.
        if (done > 0)
        {
            Singleton<GameManager>.Instance.SetMaxLevel(done);
        }
        LoadingManager.SCENE_NAME = "Map";
        SceneManager.LoadSceneAsync("Loading");
        Frames(4.2f);
        return MapManager._instance;
    }

    // A first opening moves the pen and loads after 3 s, a replay loads after 1 s.
    static void PlayLevel(MapManager map, int i, bool pen, string scene)
    {
        TouchScreen.Tap(map.levelBtns[i].gameObject);
        Assert.Equal(pen, map.drawPen.activeSelf);
        // A first opening shows the drawing pen and waits 3 s, a replay shows none and waits 1 s;
        // the pen animation's normalized time is below 2.5 only on a first opening.
        Frames(pen ? 2.9f : 0.9f);
        Assert.Equal(pen, map.pen.GetCurrentAnimatorStateInfo(0).normalizedTime < 2.5f);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
        Frames(0.2f);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.Equal(scene, LoadingManager.SCENE_NAME);
    }

    [Fact]
    public void FirstOpeningOfLevelOneMovesThePenThenLoadsIt()
    {
        MapManager map = OpenMap(0);
        Assert.Contains("AudioSource plays bgMusic (loop)", Log);
        // The pen is moved away so the test can see it put back at zero.
        map.drawPen.transform.localPosition = new Vector3(2, 2, 0);
        PlayLevel(map, 0, true, "Level1");
        Assert.False(map.layPen.activeSelf);
        Assert.Equal(Vector3.zero, map.drawPen.transform.localPosition);
    }

    [Fact]
    public void LevelButtonsAndThePenFollowSavedProgress()
    {
        string[] scenes = { "Level1", "Level2_Spa", "Level3_MakeUp", "Level4_DressUp", "Level5_WeddingRing", "Level6_WeddingLayout" };
        for (int done = 0; done <= 6; done++)
        {
            // The last level done is replayed, the next one opened for the first time.
            for (int i = Math.Max(done - 1, 0); i <= Math.Min(done, 5); i++)
            {
                // The map is reopened for each level, since playing one leaves for Loading.
                MapManager map = OpenMap(done);
                for (int k = 0; k < 6; k++)
                {
                    // Buttons and circles are on up to the next level; texts show only on finished
                    // levels, and the sixth text is not checked.
                    Assert.Equal(k <= done, map.levelBtns[k].enabled);
                    Assert.Equal(k <= done, map.circle[k].activeSelf);
                    Assert.True(k == 5 || map.texts[k].gameObject.activeSelf == k < done);
                }
                // The laid pen shows while fewer than five levels are done.
                Assert.Equal(done < 5, map.layPen.activeSelf);
                // i >= done marks the next unplayed level, so the pen moves; done 6 gives only i
                // 5, a replay.
                PlayLevel(map, i, i >= done, scenes[i]);
            }
        }
    }

    [Fact]
    public void RateWindowComesOnTheThirdVisitOnly()
    {
        for (int visit = 1; visit <= 4; visit++)
        {
            MapManager map = OpenMap(0);
            Frames(0.4f);
            // With Count reset to 0, only the third opening shows the rate window, and only then
            // is more-games hidden.
            Assert.Equal(visit == 3, MapScenes.Shown<RateUS>() != null);
            Assert.Equal(visit != 3, map.moreGame.gameObject.activeSelf);
            if (visit == 3)
            {
                TouchScreen.Tap(MapScenes.Shown<RateUS>().rate.gameObject);
                // The store page of the game whose purchase ids this build uses.
                string levels = GameConfigs.GetIAPID(GameConfigs.IAP_ITEM_LEVELS_KEY);
                // The expected link is the levels purchase id without its last dot-separated part;
                // carriage returns are dropped so the line end matches.
                Assert.Contains("would open market://details?id=" + levels.Remove(levels.LastIndexOf('.')) + "\n", Log.Replace("\r", ""));
                Frames(0.4f);
                Assert.True(map.moreGame.gameObject.activeSelf);
                Assert.True(UnlockManager.instance.GetRateused());
            }
        }
    }

    [Fact]
    public void SoundSettingSurvivesARelaunch()
    {
        MapManager map = OpenMap(0);
        TouchScreen.Tap(map.soundToggle.gameObject);
        Frames(0.6f);
        Assert.Equal(0f, AudioListener.volume);
        // A relaunch: a fresh engine and game state; only the saved data stays.
        EngineLoop.Reset();
        Singleton<GameManager>.Instance.DestroyInstance();
        // Volume is set back to 1, so a 0 after the relaunch can only come from the saved setting.
        AudioListener.volume = 1;
        MapScenes.Register();
        MapScenes.FirstEnter(true);
        LoadingManager.SCENE_NAME = "HomePage";
        SceneManager.LoadSceneAsync("Loading");
        Frames(4.2f);
        Assert.Equal(0f, AudioListener.volume);
        map = OpenMap(0);
        // The toggle stands on while muted; one more tap gives full volume and AudioOn true.
        Assert.True(map.soundToggle.isOn);
        TouchScreen.Tap(map.soundToggle.gameObject);
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(GameData.Instance.AudioOn);
    }

    [Fact]
    public void MapButtonsOpenTheirWindowsAndScenes()
    {
        MapManager map = OpenMap(0);
        TouchScreen.Tap(map.storeBtn.gameObject);
        Assert.NotNull(MapScenes.Shown<StoreManager>());
        // The store opens with no frames run and hides more-games; the photo window needs 0.4 s
        // and shows a sprite; home takes 3.2 s through Loading.
        Assert.False(map.moreGame.gameObject.activeSelf);
        TouchScreen.Tap(map.photoBtn.gameObject);
        Frames(0.4f);
        Assert.NotNull(MapScenes.Shown<PhotoWindow>().photo.sprite);
        TouchScreen.Tap(map.homeBtn.gameObject);
        Frames(3.2f);
        Assert.Equal("HomePage", SceneManager.GetActiveScene().name);
    }
}
