using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start's scenes plus the opening story and the map, built from the objects their scripts
/// are wired with.
/// </summary>
public static class MapScenes
{
    public static StoryUIController Story;

    public static void Register()
    {
        Scenes.Register();
        SceneManager.Register("StoryPage", () =>
        {
            Story = SceneBuilder.Add<StoryUIController>(SceneBuilder.Roots().transform);
            Story.skipBtn.transform.localScale = Vector3.zero;
        });
        SceneManager.Register("Map", BuildMap);
        Scenes.Window<PhotoWindow>("PhotoWindow");
    }

    // The map's script sits on the Canvas, whose UI the photo window hides for the shot.
    static void BuildMap()
    {
        GameObject canvas = SceneBuilder.Roots();
        MapManager map = SceneBuilder.Fill(canvas.AddComponent<MapManager>());
        map.levelBtns = new Button[6];
        map.texts = new Image[5];
        map.circle = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            map.levelBtns[i] = SceneBuilder.Add<Button>(canvas.transform, "level" + (i + 1));
            map.circle[i] = SceneBuilder.Add<Image>(canvas.transform, "circle" + (i + 1)).gameObject;
            if (i < 5)
            {
                map.texts[i] = SceneBuilder.Add<Image>(canvas.transform, "text" + (i + 2));
            }
        }
    }

    /// <summary>
    /// The first window of type T open under the Canvas, or null.
    /// </summary>
    public static T Shown<T>() where T : Component
    {
        T[] found = GameObject.Find("Canvas").GetComponentsInChildren<T>();
        return found.Length > 0 ? found[0] : null;
    }

    /// <summary>
    /// Whether the next Loading scene is the launch's (a relaunch) or a later visit.
    /// </summary>
    public static void FirstEnter(bool first)
    {
        typeof(LoadingManager).GetField("firstEnter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, first);
    }
}
