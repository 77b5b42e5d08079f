/*
 * Runs the spa level: after the intro animation and voice line, it slides the characters into
 * place, pops the tool plate and wires finish handlers that burst particles at the character
 * effect. Tools report through CheckFinish, and the facial mask panel swaps tool5 for tool7.
 * LevelFinish records max level 2 and loads the loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using DG.Tweening;
using UnityEngine.UI;
using Spine.Unity.Examples;
using UnityEngine.SceneManagement;

public class SpaUI : UIController {

	public UIEffect characterEffect ; // the target of tools move to do effect

	public SecondTools secondTool;
	public RoleAnimationManager role;
	public FacePaintTool facePaint;
	public GameObject tool7;
	public BaseTool tool1;
	public GameObject character;
	public Slider slider;
	// UI singleton
	public static SpaUI _instance;
	// Use this for initialization
	protected override void Start () {

		base.Start ();
		SetDialogState(false);
		// Other scripts reach this level through _instance, which is set only once this Start
		// runs.
		_instance = this;
		levelname = "Level2_Spa";
		// Called by name after 0.1 s, so the string must match the method name.
		Invoke ("initTools", 0.1f);

		SetButtonState (false);
	}

	public override void StartAnim()
	{
		SetLevel2 ();
	}

	void SetLevel2()
	{
		boy.state.SetAnimation (0, "lv2_standby", true);
		// The girl plays her intro once, then loops standby from its Complete callback.
		girl.state.SetAnimation (0, "lv2", false).Complete += delegate (TrackEntry x) {
			girl.state.SetAnimation (0, "lv2_stand_by", true);

		};
		delay_time = 0.9f;

		soundPath = "Sound/LevelStory/Girl/1 - Oh, thank god. I really need to relax";
		StartCoroutine(PlaySound());
	}

	IEnumerator PlaySound()
	{
		yield return new WaitForSeconds (delay_time);
		SetDialogState(true);
		text.text = "Oh, thank god. I really need to relax!";
		AudioManager.Instance.PlaySoundEffect (soundPath);
		// The dialog stays up five seconds before play begins.
		yield return new WaitForSeconds (5);
		StartGame ();

	}

	public override void StartGame()
	{
		SetDialogState(false);
		// Snaps the intro animation off to x = -10 over one second, then moves the character and
		// hides the animation.
		anim.transform.DOLocalMoveX (-10, 1, true).OnComplete (() => {
			character.transform.DOLocalMoveX (-0.56f, 1);
			anim.SetActive (false);

		});

		SetButtonState (true);
		toolsPlate.popTools();
		UIButton.ShowUIButton();

		characterEffect.show ();

	}

	void initTools()
	{
		Vector3 effectPos = characterEffect.transform.position;
		// Copied once here, so particles burst where the effect stood at setup, not where it is
		// when a tool finishes.
		Vector3 offsetCenter = new Vector3(effectPos.x, effectPos.y, effectPos.z);
		BaseTool tool = getTool("tool");
		tool.OnFinished += delegate(BaseTool finishedTool){
			showToolParticles(offsetCenter);
		};
		BaseTool tool2 = getTool ("tool2");
		tool2.OnFinished += delegate(BaseTool finishedTool){
			RoleHappy ();
			showToolParticles(offsetCenter);

		};
		BaseTool tool3 = getTool ("tool3");
		tool3.OnFinished += delegate(BaseTool finishedTool){
			showToolParticles(offsetCenter);
		};
		BaseTool tool4 = getTool ("tool4");
		tool4.OnFinished += delegate(BaseTool finishedTool){
			showToolParticles(offsetCenter);
		};

	}

	public void RoleSad()
	{
		StartCoroutine (role.Sad());
	}

	public void RoleHappy()
	{
		StartCoroutine (role.Happy());
	}



	public  void ShowFacialMaskPanel()
	{
		// The plate hides at once, then the mask prefab loads into the second panel and slides in
		// after its one-second delay.
		toolsPlate.hideTools (0);
		secondTool.loadSecondTools ("Prefab/FacialMask");
		secondTool.popTools ();
	}

	public void HideFacialMaskPanel()
	{
		BaseTool tool = getTool ("tool5");
		tool.gameObject.SetActive (false);
		tool7.SetActive (true);

		Vector3 effectPos = characterEffect.transform.position;
		// Mask particles burst one unit right of the effect.
		Vector3 offsetCenter = new Vector3(effectPos.x+1, effectPos.y, effectPos.z);

		tool7.GetComponent<CleanFacialMaskTool> ().OnFinished += delegate(BaseTool finishedTool){
			showToolParticles(offsetCenter);
		};
		toolsPlate.popTools ();
		secondTool.hideTools (0,true);

	}


	public void SetTool1Finish()
	{
		Vector3 effectPos = characterEffect.transform.position;
		Vector3 offsetCenter = new Vector3(effectPos.x, effectPos.y, effectPos.z);

		tool1.OnFinished += delegate(BaseTool finishedTool){
			showToolParticles(offsetCenter);
		};
	}

	public void ShowFacePaint(Texture tex)
	{
		facePaint.SetPaintTexture (tex);
	}
	public void ChangeSliderValue(float value)
	{
		slider.value = value;
	}

	public void CheckFinish(string name)
	{
		onToolDone (name);
	}

	protected override void LevelFinish ()
	{
		GameManager.Instance.SetMaxLevel (2);
		LoadingManager.SCENE_NAME = "Map";
		StartCoroutine (LoadScene());	
	}
	IEnumerator LoadScene()
	{
		// One second before levelDone, then four more before the loading scene loads.
		yield return new WaitForSeconds (1);
		levelDone();

		yield return new WaitForSeconds (4);
		GameManager.Instance.HomeTOMap = false;
		SceneManager.LoadSceneAsync ("Loading");
	}

}
