/*
 * Runs the Loading scene. It loads saved data, sets the level click state, and applies the mute
 * setting. Then, after a delay, it opens SCENE_NAME. On the first entry of a session it waits for
 * the network-check callback, sets a 4 s delay and counts a percentage label up; later entries
 * wait 3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour {

	public static string SCENE_NAME = "HomePage";
	public Text txtLoading;
	/// <summary>
	/// Static, so the network wait and the percentage counter happen once per session.
	/// </summary>
	static bool firstEnter = true;
    public static float delay = 3f;

	void Start () {
		if (firstEnter) {
            PluginManager.Instance.AddNetworkCheckCallBack(delegate (string obj) {
                delay = 4f;
                NextSence();
            });
		} else {
			delay = 3;
			NextSence ();
		}
	}

	void NextSence()
	{
		GameData.Instance.loadDatas ();
        Singleton<GameManager>.Instance.SetLevelClickState(GameData.Instance.MaxAvailableId);
        // The saved audio setting mutes or unmutes all audio through the listener volume.
        AudioListener.volume = GameData.Instance.AudioOn ? 1 : 0;

        StartCoroutine (LoadSceneWithDelay ());
    }

	IEnumerator LoadSceneWithDelay()
	{
		if (firstEnter && txtLoading) {
			txtLoading.gameObject.SetActive (true);
			txtLoading.text = "Loading...0%";
            // 100 steps of delay / 100 each; with delay 4, the label advances one percent every
            // 0.04 s.
            for (int i = 1; i <= 100; i++)
            {
                txtLoading.text = "Loading..." + i + "%";
                yield return new WaitForSeconds(delay / 100);
            }
		} else {
			yield return new WaitForSeconds (delay);
		}

		if (firstEnter) {
            EventHelper.sendScreenEvent("comb1.0_home");
            firstEnter = false;
		}
		
		SceneManager.LoadSceneAsync (SCENE_NAME);
	}
	
}
