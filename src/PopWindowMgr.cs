using UnityEngine;

/// <summary>
/// Opens the pop-up windows; reached through Singleton, hence the private constructor.
/// </summary>
public class PopWindowMgr
{
    // Every window prefab lives in this Resources folder, named after the window.
    const string WINDOW_PATH = "Prefab/Window/";

    private PopWindowMgr()
    {
    }

    /// <summary>
    /// Copies the window prefab under the root Canvas, calls onOpen and starts the open animation;
    /// onOpened runs when it ends, onClose when the window has closed. flag is true only for the
    /// store and changes nothing.
    /// </summary>
    public T Open<T>(string name, WindowAnimationType type, System.Action onOpen = null, System.Action onOpened = null, System.Action onClose = null, bool flag = false) where T : PopWindow
    {
        GameObject go = Object.Instantiate(Resources.Load<GameObject>(WINDOW_PATH + name));
        go.transform.SetParent(GameObject.Find("/Canvas").transform, false);
        T window = go.GetComponent<T>();
        if (onOpen != null)
        {
            onOpen();
        }
        window.Show(type, onOpened, onClose);
        return window;
    }
}
