/*
 * Applies the saved face choices on Start. It first puts both eye slots back to display index 0.
 * Then, for each category whose index in GameManager is non-zero, it loads a numbered PNG from
 * streaming assets: eye shadow, eyeline, eyelash, lipstick and blusher. The callback activates the
 * matching SpriteRenderer and assigns the sprite. An index of 0 loads nothing and leaves that
 * renderer's active state as it was.
 */
using UnityEngine;
using Bones2D;

public class DressManager : MonoBehaviour {

	public Slot eyeSlot1;
	public Slot eyeSlot2;
	public SpriteRenderer eyeShadow;
	public SpriteRenderer mouth;
	public SpriteRenderer bluser;
	public SpriteRenderer eyeline;
	public SpriteRenderer eyelash;

	void Start () {
		Reset ();
        LoadDressData();
	}

	/// <summary>
	/// Runs before LoadDressData so the eye slots start from their first display.
	/// </summary>
	private void Reset () {
		eyeSlot1.displayIndex = 0;
		eyeSlot2.displayIndex = 0;
	}

	private void LoadDressData () {
		string path = string.Empty;
		if (Singleton<GameManager>.Instance.eyeShadowIndex != 0) {
			path = "eyeshadow/eyeshadow_" + Singleton<GameManager>.Instance.eyeShadowIndex + ".png";
			// The path string is passed by value at call time, so reusing the variable for the
			// next category does not change this load.
			ResManager.Instance.LoadSpriteFromStreamingAsset(path, (sp)=>{
				eyeShadow.gameObject.SetActive(true);
				eyeShadow.sprite = sp;
			}, new Vector2(0.5f, 0.5f), false);
		}
		
		if (Singleton<GameManager>.Instance.eyelineInex != 0) {
			path = "eyeline/eyeline_" + Singleton<GameManager>.Instance.eyelineInex + ".png";
			ResManager.Instance.LoadSpriteFromStreamingAsset(path, (sp)=>{
				eyeline.gameObject.SetActive(true);
				eyeline.sprite = sp;
			}, new Vector2(0.5f, 0.5f), false);
		}
		
		if (Singleton<GameManager>.Instance.eyelashIndex != 0) {
			path = "eyelash/eyelash_" + Singleton<GameManager>.Instance.eyelashIndex + ".png";
			ResManager.Instance.LoadSpriteFromStreamingAsset(path, (sp)=>{
				eyelash.gameObject.SetActive(true);
				eyelash.sprite = sp;
			}, new Vector2(0.5f, 0.5f), false);
		}
		
		// Lipstick sprites go on the mouth renderer, and their files use the lip_ prefix rather
		// than the folder name.
		if (Singleton<GameManager>.Instance.lipStickIndex != 0) {
			path = "lipstick/lip_" + Singleton<GameManager>.Instance.lipStickIndex + ".png";
			ResManager.Instance.LoadSpriteFromStreamingAsset(path, (sp)=>{
				mouth.gameObject.SetActive(true);
				mouth.sprite = sp;
			}, new Vector2(0.5f, 0.5f), false);
		}
		
		if (Singleton<GameManager>.Instance.blusherIndex != 0) {
			path = "blusher/blusher_" + Singleton<GameManager>.Instance.blusherIndex + ".png";
			ResManager.Instance.LoadSpriteFromStreamingAsset(path, (sp)=>{
				bluser.gameObject.SetActive(true);
				bluser.sprite = sp;
			}, new Vector2(0.5f, 0.5f), false);
		}
    }
    

}
