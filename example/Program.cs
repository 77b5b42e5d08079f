using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: sets the screen, registers the scenes and prefabs, loads the first scene (Loading) as
/// the engine does, and runs about 12 s of frames, printing what the game shows; then taps Privacy
/// and Rate us, Rate.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Screen.width = 1280;
        Screen.height = 720;
        Scenes.Register();
        SceneManager.LoadSceneAsync("Loading");
        string last = null;
        for (int frame = 0; frame < 600; frame++)
        {
            EngineLoop.Step(0.02f);
            string shown = Show();
            if (shown != last)
            {
                System.Console.WriteLine("[" + Time.time.ToString("0.00") + " s] " + shown);
                last = shown;
            }
        }
        // A tap on Privacy shows the home buttons are wired: it opens the privacy page.
        TouchScreen.Tap(HomePage._instance.privacyBtn.gameObject);
        // Rate us, then Rate, opens the game's store page.
        TouchScreen.Tap(HomePage._instance.rateUs.gameObject);
        EngineLoop.Run(0.5f);
        TouchScreen.Tap(GameObject.Find("Canvas").GetComponentInChildren<RateUS>().rate.gameObject);
    }

    static string Show()
    {
        if (Scenes.LoadingText != null)
        {
            return "Loading scene: " + Scenes.LoadingText.text;
        }
        HomePage home = HomePage._instance;
        if (home != null)
        {
            return "HomePage scene: logo " + (home.logoAnim.gameObject.activeSelf ? "shown" : "hidden");
        }
        return "loading the next scene";
    }
}
