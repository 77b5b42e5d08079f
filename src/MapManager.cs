/*
 * Runs the level map scene: banner ads, background music, the sound toggle, navigation buttons and
 * six level buttons. A level button either plays a pen animation and loads its scene after 3 s, or
 * loads it after 1 s, depending on GameManager.levelClick (gameFinish for the last level).
 * ChangScene clears HomeTOMap and loads the Loading scene with SCENE_NAME set. Start counts map
 * visits to prompt a rating and sets button, pen and circle state from GameManager and GameData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MapManager : BasePageManager {
    public static MapManager _instance;
    public Button[] levelBtns;
    public Image[] texts;
    public Toggle soundToggle;
    public Button homeBtn, storyBtn,photoBtn, storeBtn;
    public Animator pen;
    public GameObject layPen, drawPen;
    public MoreGameButton moreGame;
    public GameObject[] circle;
    Coroutine m_soundCoroutine;
    /// <summary>
    /// Static, so it survives scene reloads; each map Start adds one, and the rating window opens
    /// on the third visit, after which the count restarts at 0.
    /// </summary>
    private static int Count = 0;
    private void Awake() {
        // Banners show only when ads were not removed by purchase and HomeTOMap is false;
        // ChangScene clears HomeTOMap before leaving for a level.
        if (!PluginManager.Instance.IsAdRemovedByIAP && !Singleton<GameManager>.Instance.HomeTOMap)
        {
            Debug.Log("HomeToMAp"+ Singleton<GameManager>.Instance.HomeTOMap);
            PluginManager.Instance.adsPlugin.ShowAd((int)AdType.BANNER_BOTTOM);
            PluginManager.Instance.adsPlugin.ShowAd((int)AdType.BANNER_TOP);
            PluginManager.Instance.adsPlugin.SetPosition((int)AdType.BANNER_TOP, 167);
            // These handlers tie the music to the bottom banner: showing it stops the BGM and
            // removing it restarts it; other ad types are ignored.
            PluginManager.Instance.OnAdsRemoveHandler += PlayBGMHandler;
            PluginManager.Instance.OnAdsShowHandler += StopBGMHandler;
        }

        AudioManager.Instance.PlayBgMusic(bgMusic, true);
    }
    void StopBGMHandler(AdType type) {
        if (type == AdType.BANNER_BOTTOM)
        {
            AudioManager.Instance.StopBgMusic();
        }
    }
    void PlayBGMHandler(AdType type) {
        if (type == AdType.BANNER_BOTTOM)
        {
            AudioManager.Instance.PlayBgMusic(bgMusic, true);
        }
    }
    /// <summary>
    /// Unsubscribes unconditionally; removing a delegate that was never added has no effect in C#,
    /// so this also works when Awake skipped the subscription.
    /// </summary>
    void OnDestroy() {
        PluginManager.Instance.OnAdsRemoveHandler -= PlayBGMHandler;
        PluginManager.Instance.OnAdsShowHandler -= StopBGMHandler;
    }
	protected override void Start() {
		_instance = this;
        EventHelper.sendScreenEvent("comb1.0_map", false);
        Count++;
        if (Count >= 3)
        {
            // The first callback hides the More Games button and the last shows it again; the
            // store button passes the same pair.
            Singleton<PopWindowMgr>.Instance.Open<RateUS>("RateUs", WindowAnimationType.ScaleFromCenter, () => {
                moreGame.gameObject.SetActive(false);
            }, null, () => {
                moreGame.gameObject.SetActive(true);
            });
            Count = 0;
        }
        
        // The pen starts in its resting pose, and PlayPenAnim later swaps layPen for drawPen. Once
        // MaxAvailableId reaches 6, the resting pen is hidden as well.
        layPen.SetActive(true);
        drawPen.SetActive(false); 
		// A checked toggle means sound off, hence the negation. ClickSound uses the same
		// inversion. Set before its listener is added, so opening the map plays no click.
		soundToggle.isOn = !GameData.Instance.AudioOn;
		InitLevelBtn();
		InitMapBtn();
        initCircle();
		UIButton.ShowUIButton();
        if (GameData.Instance.MaxAvailableId >= 6)
        {
            layPen.SetActive(false);
        }
	}
    void InitMapBtn() {
        soundToggle.onValueChanged.AddListener((bool value) => {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            ClickSound();
        });
		homeBtn.onClick.AddListener(() => {
			AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
			LoadingManager.SCENE_NAME = "HomePage";
			SceneManager.LoadSceneAsync("Loading");
		});
		storyBtn.onClick.AddListener(() => {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            LoadingManager.SCENE_NAME = "StoryPage";
			SceneManager.LoadSceneAsync("Loading");
		});
		storeBtn.onClick.AddListener(() => {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            Singleton<PopWindowMgr>.Instance.Open<StoreManager>("Store", WindowAnimationType.ScaleFromCenter, () =>
            {
                moreGame.gameObject.SetActive(false);
            }, null, () => {
                moreGame.gameObject.SetActive(true);
            }, true);
        });
        photoBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            var photoWindow = Singleton<PopWindowMgr>.Instance.Open<PhotoWindow>("PhotoWindow", WindowAnimationType.ScaleFromCenter);
            // The photo window gets this object's own Canvas.
            photoWindow.canvas = GetComponent<Canvas>();
            photoWindow.mask.SetActive(true);
        });
    }
    /// <summary>
    /// Reads the toggle, where checked means off. Turning sound on applies at once and plays a
    /// second click; turning it off applies 0.5 s later through delayChangeSound. A pending delayed
    /// change is stopped first, so toggling off and then on within 0.5 s cancels the off.
    /// </summary>
    void ClickSound()
    {
        bool isAudioOn = !soundToggle.isOn;
        if (m_soundCoroutine != null)
        {

            StopCoroutine(m_soundCoroutine);
            m_soundCoroutine = null;
        }
        
        if (isAudioOn)
        {
            AudioManager.Instance.OnAudioChange(isAudioOn);
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
        }
        else
        {
            m_soundCoroutine = StartCoroutine(delayChangeSound(isAudioOn));
        }
        
    }
    IEnumerator delayChangeSound(bool isOn)
    {
        yield return new WaitForSeconds(0.5f);
        AudioManager.Instance.OnAudioChange(isOn);

    }
	void InitLevelBtn() {
		// When levelClick[1] is false the pen animation runs; otherwise the scene loads after 1 s.
		// The button also disables itself and resets ExerciseUI.
		levelBtns[0].onClick.AddListener(() => {
            EventHelper.sendScreenEvent(EventHelper.LevelScreenNames[0]);
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            if (!Singleton<GameManager>.Instance.levelClick [1]) {
	        	PlayPenAnim (new Vector3 (0, 0, 0),"Level1");
			} else {
				StartCoroutine (ChangScene ("Level1", 1));
			}
			levelBtns[0].enabled = false;
            ExerciseUI.Reset();
		});
		// Buttons 1 to 4 follow one pattern: levelBtns[i] checks levelClick[i + 1], moves the pen
		// to its own local position, and pulses texts[i - 1] to scale 1.2 over 0.5 s before
		// snapping it back to 1. For example, levelBtns[2] checks levelClick[3] and pulses
		// texts[1].
		levelBtns[1].onClick.AddListener(() => {
			AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            EventHelper.sendScreenEvent(EventHelper.LevelScreenNames[1]);
			if (!Singleton<GameManager>.Instance.levelClick [2]) {
	        	PlayPenAnim (new Vector3 (0, -0.77f, 0),"Level2_Spa");
			} else {
				StartCoroutine (ChangScene ("Level2_Spa", 1));
			}
            levelBtns[1].enabled = false;
            texts [0].gameObject.transform.DOScale (1.2f, 0.5f).OnComplete(()=>{
                texts [0].gameObject.transform.localScale = Vector3.one;
            });

		});
		levelBtns[2].onClick.AddListener(() => {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            EventHelper.sendScreenEvent(EventHelper.LevelScreenNames[2]);
            if (!Singleton<GameManager>.Instance.levelClick [3]) {
	        	PlayPenAnim (new Vector3 (0, -1.61f, 0),"Level3_MakeUp");
			} else {
				StartCoroutine (ChangScene ("Level3_MakeUp", 1));
			}
            levelBtns[2].enabled = false;
            texts [1].gameObject.transform.DOScale (1.2f, 0.5f).OnComplete(()=>{
                texts [1].gameObject.transform.localScale = Vector3.one;
            });
        });
		levelBtns[3].onClick.AddListener(() => {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            EventHelper.sendScreenEvent(EventHelper.LevelScreenNames[3]);
            if (!Singleton<GameManager>.Instance.levelClick [4]) {
	        	PlayPenAnim (new Vector3 (0.14f, -2.37f, 0),"Level4_DressUp");
			} else {
				StartCoroutine (ChangScene ("Level4_DressUp", 1));
			}
            levelBtns[3].enabled = false;
            texts [2].gameObject.transform.DOScale (1.2f, 0.5f).OnComplete(()=>{
                texts [2].gameObject.transform.localScale = Vector3.one;
            });
        });
		levelBtns[4].onClick.AddListener(() => {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            EventHelper.sendScreenEvent(EventHelper.LevelScreenNames[4]);
            if (!Singleton<GameManager>.Instance.levelClick [5]) {
	        	PlayPenAnim (new Vector3 (0.14f, -3.12f, 0),"Level5_WeddingRing");
			} else {
				StartCoroutine (ChangScene ("Level5_WeddingRing", 1));
			}
            levelBtns[4].enabled = false;
            texts [3].gameObject.transform.DOScale (1.2f, 0.5f).OnComplete(()=>{
                texts [3].gameObject.transform.localScale = Vector3.one;
            });
        });
		levelBtns[5].onClick.AddListener(() => {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            EventHelper.sendScreenEvent(EventHelper.LevelScreenNames[5]);
            // The last level checks gameFinish instead of levelClick, so its pen animation plays
            // until the game has been finished.
            if (!Singleton<GameManager>.Instance.gameFinish) {
	        	PlayPenAnim (new Vector3 (0.27f, -3.9f, 0),"Level6_WeddingLayout");
			} else {
				StartCoroutine (ChangScene ("Level6_WeddingLayout", 1));
			}
            levelBtns[5].enabled = false;
            texts [4].gameObject.transform.DOScale (1.2f, 0.5f).OnComplete(()=>{
                texts [4].gameObject.transform.localScale = Vector3.one;
            });
        });
        SetBtnEnable();
    }
    /// <summary>
    /// Moves drawPen to penPos over 1 s, then plays the "pen" animator state; the scene change
    /// waits 3 s, which leaves about 2 s for the animation. The click here plays on top of the
    /// button's own click.
    /// </summary>
    void PlayPenAnim(Vector3 penPos,string sceneName){
        AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
        layPen.SetActive(false);
        drawPen.SetActive (true);
        drawPen.transform.DOLocalMove (penPos, 1).OnComplete (() => {
            pen.Play ("pen");
        });
        StartCoroutine (ChangScene (sceneName, 3));
    }

    /// <summary>
    /// Shows one circle per available level: a circle is on when its index is below MaxAvailableId.
    /// With MaxAvailableId 3, circle[0] to circle[2] show and the rest are hidden.
    /// </summary>
    void initCircle() {
        for (int i = 0; i < circle.Length; i++) {
            if (i < GameData.Instance.MaxAvailableId) {
                circle[i].SetActive(true);
            } else {
                circle[i].SetActive(false);
            }
        }
    }

	/// <summary>
	/// For i from 1 to 5, enables levelBtns[i] and shows texts[i - 1] only when levelClick[i] is
	/// true; levelBtns[0] keeps the state set in the scene.
	/// </summary>
	void SetBtnEnable()
    {
		levelBtns[1].enabled =Singleton<GameManager> .Instance.levelClick [1];
       
		texts[0].gameObject.SetActive(Singleton<GameManager> .Instance.levelClick [1]);


		levelBtns[2].enabled = Singleton<GameManager> .Instance.levelClick [2];
		texts[1].gameObject.SetActive(Singleton<GameManager> .Instance.levelClick [2]);

		levelBtns[3].enabled = Singleton<GameManager> .Instance.levelClick [3];
		texts[2].gameObject.SetActive(Singleton<GameManager> .Instance.levelClick [3]);

		levelBtns[4].enabled = Singleton<GameManager> .Instance.levelClick [4];
		texts[3].gameObject.SetActive(Singleton<GameManager> .Instance.levelClick [4]);

        levelBtns[5].enabled = Singleton<GameManager> .Instance.levelClick [5];
		texts[4].gameObject.SetActive(Singleton<GameManager> .Instance.levelClick [5]);
	}

    IEnumerator ChangScene(string sceneName, float delay)
    {
        // Every level button stops at the first tap, so only one load starts.
        foreach (Button btn in levelBtns)
        {
            btn.enabled = false;
        }
        // The wait lets the pen animation or the text pulse play. After it, HomeTOMap is cleared
        // and the target goes to LoadingManager with a delay of 2.
        yield return new WaitForSeconds(delay);
        Singleton<GameManager>.Instance.HomeTOMap = false;
        LoadingManager.SCENE_NAME = sceneName;
        LoadingManager.delay = 2;
        SceneManager.LoadSceneAsync("Loading");
    }
}
