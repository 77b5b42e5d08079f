/*
 * Plays the ending scene. It switches to the ending music, waits one second, then zooms the game
 * UI in over three seconds with DOTween. When the zoom ends it plays the "animation" state and
 * starts a dialogue coroutine that shows each line in the inherited dialog box while its voice
 * clip plays, moving the box with dialogOffset for each speaker. After the last line it hides the
 * box, records level 6 as the maximum, sets Map as the target scene and, after levelDone, loads
 * the "Loading" scene.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndingManager : UIController {
	public AudioClip endingBGM;
	public GameObject gameUI;
	public Animator animator;
	public Native2dAnchorOffset dialogOffset;
	// Use this for initialization
	void Start () {
		AudioManager.Instance.StopBgMusic ();
		AudioManager.Instance.PlayBgMusic (endingBGM,true);
		StartCoroutine (MoveCameraClose ());
		
	}
	IEnumerator MoveCameraClose()
	{
		yield return new WaitForSeconds (1.0f);
		gameUI.GetComponent<Native2DLayerScaler> ().enabled = false;
		gameUI.transform.DOLocalMove (new Vector3 (0.28f, -5.68f, 100), 3f);
		// The move and the scale both last three seconds, but only the scale tween's completion
		// starts the animation and the dialogue.
		gameUI.transform.DOScale (2.3f, 3f).OnComplete(delegate()
		{
			animator.Play ("animation");
			StartCoroutine (PlaySound ());


		});
	}

	// Update is called once per frame
	void Update () {
		// Runs every frame, so whatever state is current on layer 0 is swapped for "stand_by" once
		// its normalized time reaches 1, meaning it has played through once.
		if (animator.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1) {
			animator.Play ("stand_by");
		}
	}
	/// <summary>
	/// Each line is text plus a voice clip, followed by a fixed wait. The waits are not read from
	/// the clips, so a changed clip needs its wait changed by hand.
	/// </summary>
	IEnumerator PlaySound()
	{
		yield return new WaitForSeconds (0.7f);
		SetDialogState (true);
		// The x offset moves the box between speakers: -10 for the first voice, -75 for the second
		// and -27 for the third.
		dialogOffset.offset = new Vector2 (-10, 22.21f);
		text.text = "I promise to love and care for you.";
		AudioManager.Instance.PlaySoundEffect ("Sound/Ending/Daniel/1 - I promise to love and care for you", 1f, 0);
		yield return new WaitForSeconds (3.9f);
		text.text = "And I will try in every way to be worthy of your love.";
		AudioManager.Instance.PlaySoundEffect ("Sound/Ending/Daniel/2 - and I will try in every way to", 1f, 0);
		yield return new WaitForSeconds (4.3f);
		text.text = "I will always be honest with you, kind, patient and forgiving.";
		AudioManager.Instance.PlaySoundEffect ("Sound/Ending/Daniel/3 - I will always be honest with you, kind, patient and forgiving", 1f, 0);
		yield return new WaitForSeconds (5.0f);
		text.text = "But most of all, I promise to be a true and loyal friend to you,I love you.";
		AudioManager.Instance.PlaySoundEffect ("Sound/Ending/Daniel/4 - But most of all, I promise to be a true and loyal friend to you. I", 1f, 0);
		yield return new WaitForSeconds (8.0f);

		dialogOffset.offset = new Vector2 (-75, 22.21f);
		text.text = "On this day, I give you my heart, my promise.";
		AudioManager.Instance.PlaySoundEffect ("Sound/Ending/Zoey/1 - On this day, I give you my heart, my promise", 1f, 0);
		yield return new WaitForSeconds (4.1f);
		text.text = "That I will walk with you, hand in hand.";
		AudioManager.Instance.PlaySoundEffect ("Sound/Ending/Zoey/2- That I will walk with you, hand in hand,", 1f, 0);
		yield return new WaitForSeconds (3.5f);
		text.text = "wherever our journey leads us, living, learning, loving, together, forever.";
		AudioManager.Instance.PlaySoundEffect ("Sound/Ending/Zoey/3 - wherever our journey leads us, living,", 1f, 0);
		yield return new WaitForSeconds (9.0f);
		dialogOffset.offset = new Vector2 (-27, 22.21f);
		// Mirrors the dialog background horizontally for the last speaker; nothing in this file
		// sets it back.
		dialogBg.localScale = new Vector3 (-1,1,1);
		text.text = "Oh, that’s my girl";
		AudioManager.Instance.PlaySoundEffect ("Sound/Ending/Adam/1 - Oh, that’s my girl", 1f, 0);

		yield return new WaitForSeconds (4.0f);
		SetDialogState (false);
		// The level is recorded before the scene change starts, so it is already set when
		// LoadScene runs.
		GameManager.Instance.SetMaxLevel (6);
		LoadingManager.SCENE_NAME = "Map";
		StartCoroutine(LoadScene ());

	}
	IEnumerator LoadScene()
	{
		yield return new WaitForSeconds (1.0f);
		// levelDone runs one second after the dialog hides. The Loading scene is requested three
		// seconds after that, four seconds in all.
		levelDone ();
		yield return new WaitForSeconds (3.0f);

		GameManager.Instance.HomeTOMap = false;
		SceneManager.LoadSceneAsync ("Loading");




	}





}
