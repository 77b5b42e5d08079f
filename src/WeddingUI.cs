/*
 * Runs the wedding-decoration level. StartAnim plays the girl's "lv6" animation, then loops
 * "lv6_stand_by", and after a voiced line StartGame preloads the first arch, carpet and flower and
 * brings in the tools. A tool sets cur_type and opens the second panel, and choices there call
 * WeddingDecoration. For most types this loads the sprite for that index into every renderer of
 * the matching array; for invitations it opens or reuses the invitation window. When the level
 * finishes, the ending object is activated once the tool plate has hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public enum WeddingType
{
	Arch,
	Carpeticon,
	Flower,
	Invitation,
	Chair,
	Balloon
}

public class WeddingUI : UIController {

	public int id;

	public SecondTools secondTool;

	public WeddingType cur_type;

	public SpriteRenderer[] flower;
	public SpriteRenderer[] carpet;
	public SpriteRenderer[] arch;
	public SpriteRenderer[] balloon;
	public SpriteRenderer[] chairs;

	public Transform UIEffect;
	public GameObject ending;

	private InvitationWindow window;

	public GameObject Lock;

	public WeddingTool invitationTool;

	private int archCount;
	private int flowerCount;
	private int carpetCount;
	private int balloonCont;

	/// <summary>
	/// Assigned in Start. The invitation window, toggles, OK button and tools reach this level
	/// through it, so they rely on Start having run.
	/// </summary>
	public static WeddingUI _instance;



	// Use this for initialization
	protected override void Start () {
		base.Start ();
		_instance = this;
		// Subscribed once, so each opening of a panel plays its prompt once.
		secondTool.OnPopTools += PlaySoundEffect;
		archCount = 0;
		flowerCount = 0;
		carpetCount = 0;
		balloonCont = 0;
		// Invoke finds initTools by name 0.1 seconds later, so renaming that method would stop it
		// from being called without any compile error.
		Invoke ("initTools",0.1f);

		SetButtonState (false);
		SetDialogState (false);
	
	}


	public override void StartAnim ()
	{
		SetLevel6 ();
	}

	private void SetLevel6()
	{
		girl.state.SetAnimation (0, "lv6", false).Complete += delegate(Spine.TrackEntry x) {
		
			girl.state.SetAnimation(0,"lv6_stand_by",true);
		};

		// delay_time and soundPath are inherited fields that PlaySound reads.
		delay_time = 1.1f;
		soundPath = "Sound/LevelStory/Girl/1 - I‘m really getting married!";
		StartCoroutine (PlaySound ());
	}

	IEnumerator PlaySound()
	{
		yield return new WaitForSeconds (delay_time);

		SetDialogState (true);
		text.text = "I‘m really getting married!";

		AudioManager.Instance.PlaySoundEffect (soundPath, 1, 0);
		yield return new WaitForSeconds (3f);

		StartGame ();

	}


	public override void StartGame ()
	{

		SetDialogState (false);

		PreLoad ();

		// Moves the animation holder to local x -10 over one second with snapping on; the buttons
		// and tool plate appear only when the move completes.
		anim.transform.DOLocalMoveX (-10, 1, true).OnComplete (delegate() {
		
			SetButtonState(true);
			toolsPlate.popTools();

			UIButton.ShowUIButton();

		});

	}


	private void PreLoad()
	{
		string url = string.Empty;


		url = "arch/arch_1.png";
		SetDecoration (url, arch);

		url = "carpet/carpet_1.png";
		SetDecoration (url, carpet);

		url = "weddingflower/flower_1.png";
		SetDecoration (url, flower);



	}


	public void WeddingDecoration(int index)
	{

		string url = string.Empty;
		switch (cur_type) {
		case WeddingType.Arch:

			// The voice line plays when the count is 0, 3, 6 and so on, so the first pick and then
			// every third pick is voiced; the same pattern holds for balloon, carpet and flower.
			if(archCount % 3 == 0)
			{
				AudioManager.Instance.PlaySoundEffect("Sound/Lv6/1 - I love this one!",2f, 0);
			}
			archCount++;

			url = "arch/arch_" + index + ".png";
			SetDecoration(url,arch);



			break;
		case WeddingType.Balloon:

			if(balloonCont % 3 == 0)
			{
				AudioManager.Instance.PlaySoundEffect("Sound/Lv6/2 - I love balloon",1f, 0);
			}
			balloonCont++;
			url = "balloon/balloon_" + index + ".png";
			SetDecoration(url,balloon);

			
			break;
		case WeddingType.Carpeticon:

			if(carpetCount % 3 == 0)
			{
				AudioManager.Instance.PlaySoundEffect("Sound/Common/Nice",1f, 0);
			}
			carpetCount++;

			url = "carpet/carpet_" + index + ".png";
			SetDecoration(url,carpet);



			break;
		case WeddingType.Flower:

			if(flowerCount % 3 == 0)
			{
				AudioManager.Instance.PlaySoundEffect("Sound/Common/perfect",1f, 0);
			}
			flowerCount++;

			url = "weddingflower/flower_" + index + ".png";

			SetDecoration(url,flower);

			break;
		case WeddingType.Invitation:

			// The window is kept after the first open, and later invitation picks only swap its
			// image.
			if(window == null)
			{
				window = Singleton<PopWindowMgr>.Instance.Open<InvitationWindow>("Invitation",WindowAnimationType.ScaleFromCenter);

				window.SetImage(index);
			}
			else
			{
				window.SetImage(index);

			}

			break;
		case WeddingType.Chair:

			url = "chair/chair_" + index + ".png";

			SetDecoration(url,chairs);


			break;
		
		
		}
	}

	private void SetDecoration(string url,SpriteRenderer[] decoration)
	{
		ResManager.Instance.LoadSpriteFromStreamingAsset (url, delegate(Sprite sp) {

			// Every renderer in the array gets the same sprite and is activated; an empty array
			// changes nothing.
			for(int i = 0;i < decoration.Length; i++)
			{
				decoration[i].sprite = sp;
				decoration[i].gameObject.SetActive(true);
			}

		}, new Vector2 (0.5f,0.5f));


	
	}


	public void InvitationFinish()
	{
		invitationTool.finishTool ();

		showToolParticles (UIEffect.position);

		HideSecondPanel ();

		// Reports the fixed name "tool", not the invitation tool's object name as WeddingManager
		// does.
		CheckFinish ("tool");
		invitationTool.enabled = false;

	}


	public void ShowParticle()
	{
		showToolParticles (UIEffect.position);

	}



	public void ShowSecondPanel(string name)
	{
		toolsPlate.hideTools (0f);
		secondTool.ShowSecondTool (name);
		secondTool.popTools ();


	}

	/// <summary>
	/// Handles secondTool.OnPopTools. It voices only the Arch and Chair types, so the other panels
	/// open silently.
	/// </summary>
	public void PlaySoundEffect()
	{
		if (cur_type == WeddingType.Arch) {
			AudioManager.Instance.PlaySoundEffect("Sound/Lv6/3 - choose your favorite one",1f,0);
		}

		if (cur_type == WeddingType.Chair) {
			AudioManager.Instance.PlaySoundEffect("Sound/Common/Nice",1f,0);
		}



	}

	public void HideSecondPanel()
	{
		secondTool.hideTools (0f, false);
		toolsPlate.popTools ();

	}


	public void CheckFinish(string name)
	{
		onToolDone (name);
	}

	public override void levelDone ()
	{
		base.levelDone ();

	}

	protected override void LevelFinish ()
	{

		// The handler is subscribed before the one-second hide begins, and it turns on the ending
		// when the tool plate raises OnHideTools.
		toolsPlate.OnHideTools += StartEndingStory;
		toolsPlate.hideTools (1f);
		levelDone ();

	}

	private void StartEndingStory()
	{
		ending.SetActive (true);
	}

	


}
