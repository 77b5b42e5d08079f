/*
 * Provides a loading overlay that survives scene changes. ShowLoading waits `delay` with the
 * overlay hidden, optionally shows it for two seconds, then raises OnLoadStart. LoadScene raises
 * OnLoading, loads `nextScene` asynchronously, frees unused assets and raises OnLoadEnd.
 * RemoveLoading fades the group out and destroys the object. With `isAutoLoad` each coroutine
 * starts the next; otherwise the caller must start them in that order.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System;

public class SceneLoading2 : MonoBehaviour
{
    public CanvasGroup group;
    public float delay;
    public string nextScene;
    public bool isAutoLoad;
    public float tweenTime = 0.5f;
    public Transform loadingContent;
    public bool IsShowLoading = true;
    /// <summary>
    /// Non-null only while LoadSceneAsync is running; Update uses this to choose between logging
    /// progress and self-destruction.
    /// </summary>
    AsyncOperation m_ao;
    public event Action OnLoadStart;
    public event Action OnLoading;
    public event Action OnLoadEnd;
    public event Action OnRemoved;
    public AsyncOperation asyncOperation
    {
        get { return m_ao; }
    }


    void Awake()
    {
        // Keeps the overlay alive while the current scene is replaced, so it can still cover the
        // new scene and fade out over it.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        loadingContent.gameObject.SetActive(false);
    }

    public IEnumerator ShowLoading()
    {
        group.alpha = 0;
        yield return new WaitForSeconds(delay);
        if (IsShowLoading)
        {
            group.alpha = 1;
            loadingContent.gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
        }
        if (OnLoadStart != null)
            OnLoadStart();
        if (isAutoLoad)
            StartCoroutine(LoadScene());
    }

    public IEnumerator LoadScene()
    {
        if (OnLoading != null)
            OnLoading();
        yield return new WaitForSeconds(1);

        m_ao = SceneManager.LoadSceneAsync(nextScene);
        while (!m_ao.isDone)
        {
            yield return null;
        }
        // Cleared before OnLoadEnd, so `asyncOperation` reads null once the load has finished.
        m_ao = null;
        Resources.UnloadUnusedAssets();
        if (OnLoadEnd != null)
            OnLoadEnd();
        if (isAutoLoad)
            StartCoroutine(RemoveLoading());
    }

    public IEnumerator RemoveLoading()
    {
        yield return group.DOFade(0, tweenTime).SetDelay(0.2f).WaitForCompletion();

        doRemoveLoading();
    }

    public void doRemoveLoading()
    {
        // Unity destroys the object at the end of the frame, so OnRemoved handlers still run while
        // it exists.
        Destroy(this.gameObject);
        if (OnRemoved != null)
            OnRemoved();
    }

    void Update()
    {
        // When no load is running, the object destroys itself if `nextScene` is set and
        // `PluginManager.Instance.isIap` is true. This can also happen before LoadScene starts.
        if (m_ao != null)
            print("Loading scene ..." + m_ao.progress);
        else if (!string.IsNullOrEmpty(nextScene) && PluginManager.Instance.isIap)
            Destroy(gameObject);
    }
}
