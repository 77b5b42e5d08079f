/*
 * Slides a side tray in from its screen edge, lays sprites into evenly spaced slots, and slides it
 * back out. Start fixes the in and out x positions. ShowPlate and HidePlate guard each other
 * through the showing flag and kill each other's tweens. setSpriteInPlate may drop a sprite with a
 * spin that Update drives frame by frame until it lands.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using DG.Tweening;

public class Plate : MonoBehaviour {

	public Transform emptySprite;
	public Transform spritesLayer;
	public PlateType plateType;

	private bool m_isShowing;
	private bool m_isShowEnd;
	private int m_capacy = 1;
	/// <summary>
	/// Next slot, counted from 1; reset to 1 whenever contents are cleared.
	/// </summary>
	private int placeIndex = 1;
	private bool m_showSetSpriteEffect = false;
	private float plateWidth;
	private float m_rotateZ = 30f;
	private float desinationX;
	private float hideX;
	private bool m_startRotate = false;
	private Transform m_currentSprite;

	public enum PlateType
	{
		Left,
		Right
	}

	#region property

	[Header("Call Functions")]
	[SerializeField]
	protected UnityEvent m_OnShow = new UnityEvent();
	[SerializeField]
	protected UnityEvent m_OnHide= new UnityEvent();
	public UnityEvent OnShowPlate
	{
		get
		{
			return m_OnShow;
		}
	}
	public UnityEvent OnHidePlate
	{
		get
		{
			return m_OnHide;
		}
	}
	// when plate show end to do sth
	public event System.Action OnShowEnd;
	public bool isShowing
	{
		get
		{
			return m_isShowing;
		}
	}
	public int capacy
	{
		set
		{
			m_capacy = value;
		}

	}
	public bool isShowEnd
	{
		get
		{
			return m_isShowEnd;
		}
	}
	public bool showSetSpriteEffect 
	{
		set
		{
			m_showSetSpriteEffect = value;
		}

	}
	// when plate set sprite end to do sth
	event System.Action OnSetSpriteEnd;
	#endregion

	private void Start ()
	{
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		plateWidth = spriteRenderer.bounds.size.x;
		if(plateType == PlateType.Left)
		{
			// The tray rests one width inside the left edge and hides one width outside it; the
			// right tray mirrors this.
			desinationX	= Native2dScreenUtil.GetScreenBottomLeft().x + plateWidth;
			hideX = Native2dScreenUtil.GetScreenBottomLeft().x - plateWidth;
		}
		else
		{
			desinationX	= Native2dScreenUtil.GetScreenBottomRight().x - plateWidth;
			hideX = Native2dScreenUtil.GetScreenBottomRight().x  + plateWidth;
		}
	}
		
	private void Update()
	{
		if(m_startRotate)
			RotateAlways();
	}

	private void RotateAlways()
	{	
		if(m_currentSprite == null)
			return;

		// Turns 30 degrees each frame, so the spin speed follows the frame rate.
		m_currentSprite.Rotate(new Vector3(0, 0, m_rotateZ));
	}

	public void ShowPlate()
	{
		if(m_isShowing)
			return;
		
		m_isShowing = true;
		m_isShowEnd = false;
		removePlateContents();

		// Kills a running slide-out as well, so its completion cannot clear sprites placed after
		// this call.
		transform.DOKill ();
		float bounceDistance = 0.4f;

		Sequence seq = DOTween.Sequence ();
		seq.Append (transform.DOMoveX (desinationX, 0.5f).SetEase (Ease.InBack));
		// Overshoots 0.4 units along +x and settles back, so the whole slide-in takes 0.8 s.
		seq.Append (transform.DOMoveX (desinationX + bounceDistance, 0.2f));
		seq.Append (transform.DOMoveX (desinationX, 0.1f));
		// Targeting the transform lets transform.DOKill in HidePlate stop this sequence.
		seq.SetTarget (transform);
			seq.Play ().OnComplete (() => {
										if (OnShowEnd != null)
											OnShowEnd ();
										m_isShowEnd = true;
										
									});
		m_OnShow.Invoke();
	}

	public void HidePlate()
	{
		if(!m_isShowing)
			return;

		m_isShowing = false;
		// Stops a slide-in still running, so its show never ends. Contents are cleared only when
		// the slide-out finishes, so they leave the screen with the tray.
		transform.DOKill ();
		transform.DOMoveX (hideX, 1f).OnComplete (() => {
				removePlateContents();
		});
		m_OnHide.Invoke();

	}


	void removePlateContents()
	{
		while(spritesLayer.childCount > 0)
		{
			// DestroyImmediate is needed here because childCount drops at once, whereas a deferred
			// destroy would leave it unchanged and the loop would never end.
			DestroyImmediate(spritesLayer.GetChild(0).gameObject);
		} 
		placeIndex = 1;
	}

	public void setSpriteInPlate(Sprite placeSprite, System.Action setEnd)
	{
		if(placeIndex <= m_capacy)
		{
			OnSetSpriteEnd = setEnd;


			// Slots split the tray width into capacity+1 gaps; with width 4 and capacity 3 the gap
			// is 1, and slots 1 to 3 land at destination -1, 0 and +1.
			float slotGap = plateWidth/(m_capacy + 1);
			float spriteX = desinationX - plateWidth/2 + slotGap * placeIndex;
			Vector3 spritePosition = new Vector3(spriteX, emptySprite.position.y, emptySprite.position.z );
			GameObject	placedObject = GameObject.Instantiate(emptySprite.gameObject
										, spritePosition
										, emptySprite.rotation);
			SpriteRenderer placeSpriteRenderer = placedObject.GetComponent<SpriteRenderer>();
			if(placeSpriteRenderer == null)
				return;

			placeSpriteRenderer.sprite = placeSprite;
			placedObject.transform.SetParent (spritesLayer);

			// sprite set with effect drop noraml , rotating while it drops

			if(m_showSetSpriteEffect)
			{
				m_currentSprite = placedObject.transform;
				m_startRotate = true;
				// modify the generate position first
				placedObject.transform.position = new Vector3(spritePosition.x, spritePosition.y + 1.5f, spritePosition.z); 
				// Drops 1.5 units onto the slot over 0.5 s while Update spins it.
				placedObject.transform.DOMove (spritePosition, 0.5f).OnComplete (() => {													
					m_startRotate = false;
					// The spin is cleared on landing so the sprite rests upright; each landing
					// calls its own setEnd.
					placedObject.transform.localEulerAngles = Vector3.zero;
					m_currentSprite = null;
					if (setEnd != null)
						setEnd ();
				});
			}
			else
			{
				// Without the effect the callback runs right away, before placeIndex advances.
				if(OnSetSpriteEnd != null)
					OnSetSpriteEnd();
			}
			placeIndex++;	
		}
		else
		{
			Debug.Log("more than plate capacy--->");
		}
	}
}
