using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the start: the scenes it opens (Loading, HomePage) and the prefabs they
/// load, built in code from the objects their scripts are wired with.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The loading count of the last Loading scene built.
    /// </summary>
    public static Text LoadingText;

    public static void Register()
    {
        SceneManager.Register("Loading", BuildLoading);
        SceneManager.Register("HomePage", BuildHomePage);
        Prefab("Particle/particles_play_button");
        Window<RateUS>("RateUs");
        Window<StoreManager>("Store");
        Window<BackWindow>("BackWindow");
    }

    static void BuildLoading()
    {
        GameObject canvas = SceneBuilder.Roots();
        LoadingManager loading = SceneBuilder.Add<LoadingManager>(canvas.transform);
        loading.txtLoading.gameObject.SetActive(false);
        LoadingText = loading.txtLoading;
    }

    static void BuildHomePage()
    {
        GameObject canvas = SceneBuilder.Roots();
        HomePage home = SceneBuilder.Add<HomePage>(canvas.transform);
        home.logoAnim.gameObject.AddComponent<Button>();
        home.playBtn = home.play.gameObject.AddComponent<Button>();
        home.play.gameObject.AddComponent<Image>();
        HomePageManager manager = SceneBuilder.Add<HomePageManager>(canvas.transform);
        manager.playBtn = home.playBtn;
    }

    /// <summary>
    /// A prefab that is only an effect: an object with its particle system.
    /// </summary>
    public static void Prefab(string path)
    {
        Resources.Register(path, () =>
        {
            GameObject go = new GameObject(path);
            go.AddComponent<ParticleSystem>();
            return go;
        });
    }

    /// <summary>
    /// A pop-up window prefab under the folder PopWindowMgr loads from.
    /// </summary>
    public static void Window<T>(string name) where T : PopWindow
    {
        Resources.Register("Prefab/Window/" + name, () => SceneBuilder.Fill(new GameObject(name).AddComponent<T>()).gameObject);
    }
}
