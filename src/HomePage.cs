/*
 * Runs the home screen. Start hides the logo and shrinks the play graphic, then starts the
 * ShowLogo coroutine. That coroutine waits two seconds and chains the Spine animations: the end of
 * the logo's show clip starts the play graphic's, and only when that one ends are the buttons
 * faded in and wired by InitBtn. Pressing play spins the button, spawns a particle effect and
 * names the next scene for LoadingManager. After a further two-second wait it loads the Loading
 * scene. The static _instance is set in Start to the latest HomePage.
 */
using DG.Tweening;
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomePage : MonoBehaviour
{
    public Spine.Unity.SkeletonGraphic logoAnim;
    public Spine.Unity.SkeletonGraphic play;
    public Button playBtn;
    public Button privacyBtn;
    public Button rateUs;
    public Button store;
    public Button reset;
    public MoreGameButton moreGame;
    public static HomePage _instance;
    private void Start()
    {
        _instance = this;
        EventHelper.sendScreenEvent("comb1.0_home", false);
        logoAnim.gameObject.SetActive(false);
        // Clicking the logo stops the title sound before playing it again, so each click restarts
        // it.
        logoAnim.gameObject.GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.Instance.StopSoundEffect("Sound/Logo/title - Nerdy girl 5 - Make Me the Perfect Wedding Bride");
            AudioManager.Instance.PlaySoundEffect("Sound/Logo/title - Nerdy girl 5 - Make Me the Perfect Wedding Bride", 1,0);
        });
        // Kept at zero scale until the logo's show clip completes and ShowLogo grows it to full
        // size over one second.
        play.gameObject.transform.localScale = Vector3.zero;
        StartCoroutine(ShowLogo());
    }

    void InitBtn()
    {
        playBtn.onClick.AddListener(() =>
        {
            // Disabling the button blocks further clicks, so ClickPlay and its scene-load
            // coroutine start only once.
            playBtn.enabled = false;
            // LocalAxisAdd adds 360 degrees to the current rotation over one second, giving one
            // full spin from wherever the button starts.
            playBtn.gameObject.transform.DOLocalRotate(new Vector3(0, 0, 360), 1, RotateMode.LocalAxisAdd);
            ClickPlay();
        });
        privacyBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button", 1, 0);
            Application.OpenURL("http://www.privacy-site.example/privacy-policy/");
        });
        rateUs.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button", 1, 0);
            // The rate and store windows receive MoreGameState(false) and MoreGameState(true) as
            // callbacks, which hide and re-show the more-game button around the popup.
            Singleton<PopWindowMgr>.Instance.Open<RateUS>("RateUs", WindowAnimationType.ScaleFromCenter,()=> { MoreGameState(false); },null,()=> { MoreGameState(true); },false);
        });
        store.onClick.AddListener(() =>
        {
            Singleton<PopWindowMgr>.Instance.Open<StoreManager>("Store", WindowAnimationType.ScaleFromCenter,()=> { MoreGameState(false); },null,()=> { MoreGameState(true); },true);
        });
        reset.onClick.AddListener(() =>
        {
            // The reset button reuses BackWindow in its Reset mode and passes no text.
            var backWindow = Singleton<PopWindowMgr>.Instance.Open<BackWindow>("BackWindow", WindowAnimationType.ScaleFromCenter, null, null, null, false);
            backWindow.SetBgAndClick(BackType.Reset, string.Empty);
        });
    }

    IEnumerator ShowLogo()
    {
        yield return new WaitForSeconds(2);
        AudioManager.Instance.PlaySoundEffect("Sound/Logo/title - Nerdy girl 5 - Make Me the Perfect Wedding Bride",1,0);
        logoAnim.gameObject.transform.DOScale(0.8f, 0.5f);
        // Complete fires when the non-looping show clip ends, and the nested handler does the same
        // for the play graphic, so the steps run strictly one after another.
        logoAnim.AnimationState.SetAnimation(0, "show", false).Complete += x =>
        {
            play.gameObject.transform.DOScale(1, 1);
            logoAnim.AnimationState.SetAnimation(0, "stand_by", true);
            play.AnimationState.SetAnimation(0, "show", false).Complete += y =>
            {
                play.AnimationState.SetAnimation(0, "stand _by", true);
                playBtn.gameObject.GetComponent<Image>().DOFade(1, 1);
                // Buttons get their listeners only here, so taps before both show clips finish do
                // nothing.
                InitBtn();
            };
        };
        // The logo becomes visible only now, after its scale tween and show clip were queued while
        // it was still inactive.
        logoAnim.gameObject.SetActive(true);
    }

    void ClickPlay()
    {
        AudioManager.Instance.PlaySoundEffect("Sound/UI/button", 1, 0);
        AudioManager.Instance.PlaySoundEffect("Sound/UI/let's play", 1, 0.1f);
        var go = Instantiate(Resources.Load<GameObject>("Particle/particles_play_button"));
        // Parenting with worldPositionStays false and then setting the world position places the
        // effect over the play button, under the root Canvas.
        go.transform.SetParent(GameObject.Find("/Canvas").transform, false);
        go.transform.position = playBtn.transform.position;
        // The target scene is set before LoadScene loads the Loading scene.
        LoadingManager.SCENE_NAME = "StoryPage";
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        // The two-second wait outlasts the one-second spin before the scene changes.
        yield return new WaitForSeconds(2);
        Singleton<GameManager>.Instance.HomeTOMap = true;
        SceneManager.LoadSceneAsync("Loading");
    }

    public void MoreGameState(bool isShow)
    {
        moreGame.gameObject.SetActive(isShow);
    }
}
