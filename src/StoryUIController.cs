/*
 * Plays the opening story. It starts the background music and runs the Spine "animation" once, and
 * PlaySound then steps through the dialogue. Each step shows a line from textArray, plays its
 * voice clip and waits a fixed time. The dialog background is flipped with x scale -1 for one
 * speaker and 1 for the other. After the last line the Loading scene is loaded with Map as its
 * target. The skip button stops the coroutines and loads the same way at once.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StoryUIController : MonoBehaviour 
{
	public AudioClip bgMusic;
	public Button skipBtn;
	public Text text;
	public Image dialogBg;
	public SkeletonAnimation storyAnimation;

	/// <summary>
	/// Holds 17 lines. Indices 0-9 match the clips under OpenStory/Adam and 10-16 those under
	/// OpenStory/Zoey, so PlaySound reads them out of index order.
	/// </summary>
	private string[] textArray = new string[17];
	private bool m_changeScene;
	// Use this for initialization
	void Start () 
	{
		EventHelper.sendScreenEvent("comb1.0_story", false);

		// This must run before PlaySound, which reads textArray from its first line on.
		FillDialogueLines();
		// Text and background stay hidden until the first line appears 0.9 seconds in.
		text.gameObject.SetActive(false);
		dialogBg.gameObject.SetActive(false);
		AudioManager.Instance.PlayBgMusic(bgMusic,true);

		storyAnimation.state.SetAnimation (0, "animation", false);

		StartCoroutine (PlaySound());

		skipBtn.enabled = true;
		skipBtn.onClick.AddListener(delegate()
		{
			AudioManager.Instance.PlaySoundEffect( "Sound/UI/button",1.0f,0);
			// Ends the dialogue and its own scene change, so only this one loads.
			StopAllCoroutines();
			StartCoroutine(ChangeScene(0.0f));
			// A disabled Button ignores clicks, so a second press cannot start another scene
			// change.
			skipBtn.enabled = false;
			AudioManager.Instance.StopAll();
		});
	}

	IEnumerator PlaySound()
	{
		yield return new WaitForSeconds(0.9f);

		text.gameObject.SetActive(true);
		dialogBg.gameObject.SetActive(true);
		dialogBg.transform.localScale = new Vector3(-1,1,1);
		// The lines are taken in play order 0, 10, 1, 11, 12, 2, 3, 13, 4, 5, 6, 14, 7, 15, 16, 8,
		// 9.
		text.text = textArray[0];
		AudioManager.Instance.PlaySoundEffect( "Sound/OpenStory/Adam/1 - I'm so happy you are getting married to your childhood-2",1.0f,0);
		yield return new WaitForSeconds(4.2f);

		dialogBg.transform.localScale = new Vector3(1,1,1);
		text.text = textArray[10];
		AudioManager.Instance.PlaySoundEffect( "Sound/OpenStory/Zoey/1 - Thank you",1.0f,0);
		yield return new WaitForSeconds(2.05f);

		dialogBg.transform.localScale = new Vector3(-1,1,1);
		text.text = textArray[1];
		AudioManager.Instance.PlaySoundEffect( "Sound/OpenStory/Adam/2 - How’s your wedding Everything OK-2",1.0f,0);
		yield return new WaitForSeconds(2.7f);

		dialogBg.transform.localScale = new Vector3(1,1,1);
		text.text = textArray[11];
		AudioManager.Instance.PlaySoundEffect( "Sound/OpenStory/Zoey/2 - Eh… Maybe… I just finished my paper.",1.0f,0);
		yield return new WaitForSeconds(3.5f);

		dialogBg.transform.localScale = new Vector3(1,1,1);
		text.text = textArray[12];
		AudioManager.Instance.PlaySoundEffect( "Sound/OpenStory/Zoey/3 - Daniel is focused on it.",1.0f,0);
		yield return new WaitForSeconds(2.1f);
		// The skip button grows to full size 15.45 seconds in (0.9 + 4.2 + 2.05 + 2.7 + 3.5 +
		// 2.1).
		skipBtn.transform.DOScale(1,1.0f);

		dialogBg.transform.localScale = new Vector3(-1,1,1);
		text.text = textArray[2];
		AudioManager.Instance.PlaySoundEffect( "Sound/OpenStory/Adam/3 - Oh no!!! How could you leave all the things to Daniel-2",1.0f,0);
		yield return new WaitForSeconds(4.0f);

		dialogBg.transform.localScale = new Vector3(-1,1,1);
		text.text = textArray[3];
		AudioManager.Instance.PlaySoundEffect( "Sound/OpenStory/Adam/4 - You need to choose your wedding dress, shoes, ring…. I’m so excited -2",1.0f,0);
		yield return new WaitForSeconds(4.4f);

		dialogBg.transform.localScale = new Vector3(1,1,1);
		text.text = textArray[13];
		AudioManager.Instance.PlaySoundEffect("Sound/OpenStory/Zoey/4 - Ok, fine. I’ll prepare for it, later",1.0f,0);
		yield return new WaitForSeconds(4.1f);

		dialogBg.transform.localScale = new Vector3(-1,1,1);
		text.text = textArray[4];
		AudioManager.Instance.PlaySoundEffect( "Sound/OpenStory/Adam/5 - Oh, look at you! Your wedding is in 1 week-2",1.0f,0);
		yield return new WaitForSeconds(3.3f);

		dialogBg.transform.localScale = new Vector3(-1,1,1);
		text.text = textArray[5];
		AudioManager.Instance.PlaySoundEffect("Sound/OpenStory/Adam/6 - You need to prepare now-2",1.0f,0);
		yield return new WaitForSeconds(1.8f);

		dialogBg.transform.localScale = new Vector3(-1,1,1);
		text.text = textArray[6];
		AudioManager.Instance.PlaySoundEffect( "Sound/OpenStory/Adam/7 - This is a war-2",1.0f,0);
		yield return new WaitForSeconds(1.1f);

		dialogBg.transform.localScale = new Vector3(1,1,1);
		text.text = textArray[14];
		AudioManager.Instance.PlaySoundEffect("Sound/OpenStory/Zoey/5 - Oh, wait.. A war For what",1.0f,0);
		yield return new WaitForSeconds(4.5f);

		dialogBg.transform.localScale = new Vector3(-1,1,1);
		text.text = textArray[7];
		AudioManager.Instance.PlaySoundEffect( "Sound/OpenStory/Adam/8 - For your flesh, acnes, messy hair and …-2",1.0f,0);
		yield return new WaitForSeconds(2.3f);

		dialogBg.transform.localScale = new Vector3(1,1,1);
		text.text = textArray[15];
		AudioManager.Instance.PlaySoundEffect("Sound/OpenStory/Zoey/6 - OK, OK… I got it.",1.0f,0);
		yield return new WaitForSeconds(2.9f);

		dialogBg.transform.localScale = new Vector3(1,1,1);
		text.text = textArray[16];
		AudioManager.Instance.PlaySoundEffect("Sound/OpenStory/Zoey/7 - So, as my bestie, you must help me",1.0f,0);
		yield return new WaitForSeconds(3.1f);

		dialogBg.transform.localScale = new Vector3(-1,1,1);
		text.text = textArray[8];
		AudioManager.Instance.PlaySoundEffect( "Sound/OpenStory/Adam/9 - Trust me, my sweetheart.-2",1.0f,0);
		yield return new WaitForSeconds(2.1f);

		dialogBg.transform.localScale = new Vector3(-1,1,1);
		text.text = textArray[9];
		AudioManager.Instance.PlaySoundEffect( "Sound/OpenStory/Adam/10 - I have a plan-2",1.0f,0);

		// The last line has no wait of its own; the two-second delay in ChangeScene covers it, and
		// PlaySound ends once it has started the change.
		StartCoroutine (ChangeScene(2.0f));
	}

	private void FillDialogueLines()
	{
		textArray[0] = "I'm so happy you are getting married to your childhood sweetheart.";
		textArray[1] = "How’s your wedding? Everything OK?";
		textArray[2] = "Oh no!!! How could you leave all the things to Daniel! ";
		textArray[3] = "You need to choose your wedding dress, shoes, ring.... I’m so excited!";
		textArray[4] = "Oh, look at you! Your wedding is in 1 week!";
		textArray[5] = "You need to prepare now!";
		textArray[6] = "This is a war!";
		textArray[7] = "For your flesh, acnes, messy hair and ...";
		textArray[8] = "Trust me, my sweetheart.";
		textArray[9] = "I have a plan.";
		textArray[10] = "Thank you.";
		textArray[11] = "Eh… Maybe… I just finished my paper.";
		textArray[12] = "Daniel is focused on it.";
		textArray[13] = "Ok, fine. I’ll prepare for it, later.";
		textArray[14] = "Oh, wait.. A war?For what?";
		textArray[15] = "OK, OK… I got it.";
		textArray[16] = "So, as my bestie, you must help me!";
      


	}


	/// <summary>
	/// Called with delay 0 from the skip button, WaitForSeconds(0) still yields, so loading starts
	/// on a later frame.
	/// </summary>
	IEnumerator ChangeScene(float delay)
	{
		yield return new WaitForSeconds(delay);
		LoadingManager.SCENE_NAME = "Map";
        SceneManager.LoadSceneAsync("Loading");
    }

}
