/*
 * Clears its state and stops background music when the scene starts; SetAnimation is empty, so the
 * boy, girl and background fields are not used.
 */
using UnityEngine;
using Spine.Unity;

public class LevelStory : MonoBehaviour {
	public SkeletonAnimation boy;
	public SkeletonAnimation girl;
	public SpriteRenderer bg;
	public Sprite[] bgSprites;
	bool isEnd = false;
	float delay_time = 0;
	string soundPath;
	// Use this for initialization
	void Start () {
		isEnd = false;
		delay_time = 0;
		SetAnimation ();
		AudioManager.Instance.StopBgMusic ();
	}

	private void SetAnimation(){
	}
}
