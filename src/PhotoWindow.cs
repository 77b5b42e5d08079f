using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Photo pop-up: takes a picture of the screen without its UI, shows it, and can save it to the
/// album or share it.
/// </summary>
public class PhotoWindow : PopWindow
{
    // The screen's UI canvas, hidden for the shot, and a mask the opener shows; both set by the opener.
    public Canvas canvas;
    public GameObject mask;
    public Image photo;
    public Button save, share, close;

    public override void Start()
    {
        base.Start();
        save.onClick.AddListener(() =>
        {
            ScreenShotPlugin.ScreenshotWriteToAlbum();
        });
        share.onClick.AddListener(() =>
        {
            ScreenShotPlugin.SendEmail();
        });
        close.onClick.AddListener(() =>
        {
            ScreenShotPlugin.Clear();
            Close();
        });
        StartCoroutine(TakePhoto());
    }

    IEnumerator TakePhoto()
    {
        // The Canvas component is disabled, not its object: this window sits under it and its
        // coroutine would stop with it.
        if (canvas)
        {
            canvas.enabled = false;
        }
        yield return new WaitForEndOfFrame();
        Texture2D tex = ScreenShotPlugin.Capture();
        if (canvas)
        {
            canvas.enabled = true;
        }
        photo.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }
}
