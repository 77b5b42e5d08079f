/*
 * A confirmation popup whose background and Yes action depend on a BackType. Yes either quits the
 * app, loads the home page or the map through the Loading scene, or resets the game. No and Close
 * only close the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public enum BackType {
	Map,
	Home,
	ExitGame,
	Reset,
}
public class BackWindow : PopWindow {
	public Sprite backMapBg;
	public Sprite backHomeBg;
    public Sprite exitGameBg;
    public Sprite resetGameBg;
    public Image bg;
	public Button yes, no, close;
	
	public void SetBgAndClick(BackType type, string levelname = "") {
		switch (type) {
        case BackType.ExitGame:
            bg.sprite = exitGameBg;
            yes.onClick.AddListener(() => {
                Application.Quit();
                Close();
            });
            break;
        case BackType.Home:
			bg.sprite = backHomeBg;
			yes.onClick.AddListener(() => {
				// Home and Map do not load their scene directly: they store the target in
				// LoadingManager.SCENE_NAME with a delay of 1 and load the Loading scene instead.
				LoadingManager.SCENE_NAME = "HomePage";
				LoadingManager.delay = 1;
				SceneManager.LoadSceneAsync("Loading");
				Close ();
			});
			break;
		case BackType.Map:
			bg.sprite = backMapBg;
			yes.onClick.AddListener(() => {
				LoadingManager.SCENE_NAME = "Map";
				LoadingManager.delay = 1;
				SceneManager.LoadSceneAsync("Loading");
				Close ();
			});
			break;
        case BackType.Reset:
            bg.sprite = resetGameBg;
            yes.onClick.AddListener(() => {
                Singleton<GameManager>.Instance.Reset();
                Close();
            });
            break;
		}
		no.onClick.AddListener (() => {
			Close ();
		});
		close.onClick.AddListener (() => {
			Close ();
		});
	}
}
