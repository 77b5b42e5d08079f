using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, no saved data, the game's statics as at launch, and the
/// printed log (what the stand-ins played, opened and showed) kept for the test to read.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter m_out = Console.Out;
    readonly StringWriter m_log = new StringWriter();

    protected GameTest()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Screen.width = 1280;
        Screen.height = 720;
        PluginManager.netAvailable = false;
        MapScenes.FirstEnter(true);
        LoadingManager.SCENE_NAME = "HomePage";
        ExerciseUI.Reset();
        GameData.Instance.loadDatas();
        Singleton<GameManager>.Instance.DestroyInstance();
        Console.SetOut(m_log);
    }

    public void Dispose()
    {
        Console.SetOut(m_out);
    }

    /// <summary>
    /// Everything printed since the test began.
    /// </summary>
    protected string Log
    {
        get { return m_log.ToString(); }
    }

    /// <summary>
    /// Builds objects as a scene file holds them: fields are wired before Awake runs.
    /// </summary>
    protected static void Build(Action build)
    {
        SceneManager.Build(build);
    }

    /// <summary>
    /// A level's UI script under the canvas, with its plate of six tools.
    /// </summary>
    protected static T LevelUI<T>(Transform canvas) where T : UIController
    {
        T ui = new GameObject(typeof(T).Name).AddComponent<T>();
        ui.transform.SetParent(canvas, false);
        ui.m_toolsTotalCount = 6;
        ui.toolsPlate = SceneBuilder.Add<ToolsPlate>(canvas);
        return ui;
    }

    /// <summary>
    /// How often text was printed since the log had the given length.
    /// </summary>
    protected int Count(string text, int since)
    {
        return Log.Substring(since).Split(text).Length - 1;
    }

    protected static void Frames(float seconds)
    {
        EngineLoop.Run(seconds);
    }

    /// <summary>
    /// The Loading scene is up, and after its wait it has opened scene.
    /// </summary>
    protected static void LoadsThrough(string scene)
    {
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Frames(3.2f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }
}
