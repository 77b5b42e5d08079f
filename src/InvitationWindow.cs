/*
 * A pop-up that shows one invitation image. The send button closes it, and closing tells WeddingUI
 * that the invitation step is done.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvitationWindow : PopWindow {

	public Image invitation;
	public Button send;
	// Use this for initialization
	void Start () {

		send.onClick.AddListener (delegate() {
			
			Close();


		});

	}

	public void SetImage(int index)
	{
		string url = "invitation/invitation_" + index + ".png";

		// The image is activated only inside the load callback, once its sprite is set. Index 2
		// loads "invitation/invitation_2.png".
		ResManager.Instance.LoadSpriteFromStreamingAsset (url, delegate(Sprite sp) {

			invitation.sprite = sp;
			invitation.gameObject.SetActive(true);

		}, new Vector2 (0.5f,0.5f));


	}

	protected override void OnClosed ()
	{
		base.OnClosed ();
		WeddingUI._instance.InvitationFinish ();
	}


	

}
