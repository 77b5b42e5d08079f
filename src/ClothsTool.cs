/*
 * Lets the player drag a sports outfit onto the girl; she then switches to her sporty version.
 * ExerciseUI calls init with the saved wear flag. If the flag is set, OnWearSport restores the
 * worn look. Otherwise the draggable tool is set up with a finger hint. While the tool is dragged
 * the bottom garment shows; if the drag tweens back it is hidden again. Wearing the outfit sets
 * ExerciseUI's wear flag and pops the tool plate a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ClothsTool : CollisionTriggerTool
{
    public Image clothBottom;
    public Transform stars;
    public Sprite bottomSpriteAfter;
    /// <summary>
    /// Captured in Start so init can put the unworn sprite back; init must therefore run after
    /// Start.
    /// </summary>
    private Sprite bottomSpriteBefore;
    public GameObject sportGirl;
    public GameObject nerdyGirl;

    FingerTool finger;
    bool m_isWearOn = false;

    protected override void Start()
    {
        base.Start();
        bottomSpriteBefore = clothBottom.sprite; 
    }

    /// <summary>
    /// One FingerTool is created and then reused. It is hidden before ShowTips replays the hint
    /// from startPos to endPos.
    /// </summary>
    private void CreateFingerTips(Vector3 startPos,Vector3 endPos)
    {
		if (finger == null) {
			finger = FingerTool.Create();
		} else {
			finger.gameObject.SetActive(false);
		}
		finger.ShowTips(startPos, endPos,2,100);
    }

    public void init(bool isWearOn) {
        m_isWearOn = isWearOn;
        if (m_isWearOn) {
            OnWearSport(true);
        } else
        {
            // The finger hint appears only after the nerdy girl has slid to x = 1. It points from
            // the tool to three units above the sporty girl.
            nerdyGirl.transform.DOMoveX(1, 1).OnComplete(delegate {
                CreateFingerTips(transform.position, sportGirl.transform.position + new Vector3(0,3,0));
            });
            sportGirl.transform.DOMoveX(0.97f, 1);
            tool_default_Image.gameObject.SetActive(true);
            tool_default_Image.transform.localPosition = Vector3.zero;
            tool_default_Image.sprite = m_tool_default_sprite;
            tool_default_Image.SetNativeSize();
            SetDragEnable(true);
            SetTouchEnable(true);
            m_drag.enabled = true;
            // Resets the tool to its undragged state with the unworn sprite; the bottom garment
            // stays hidden until a drag begins.
            m_isDragTool = false;

            clothBottom.sprite = bottomSpriteBefore;
            clothBottom.gameObject.SetActive(false);

        }
    }

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        if (finger!=null)
        {
            finger.gameObject.SetActive(false);
        }
        clothBottom.gameObject.SetActive(true);
        // While dragging, the stars shift 40 units left; OnDragToolTweenOver puts them back at the
        // origin.
        stars.localPosition = new Vector3(-40, 0, 0);
    }

    protected override void OnDragToolTweenOver(UGUIDrag drag)
    {
        base.OnDragToolTweenOver(drag);
        clothBottom.gameObject.SetActive(false);
        stars.localPosition = new Vector3(0, 0, 0);
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        // Only the first enabled collider is used; disabled ones are skipped, and the loop stops
        // after one wear.
        foreach (var col in hoverObjs)
        {
            if (col.enabled)
            {
                wearCloths(col);
                break;
            }
        }
    }

    void wearCloths(Collider2D col)
    {
        // Removes the indicator named after the collider that was hit.
        removeIndicator(col.name);
        OnWearSport(false);
    }

    /// <summary>
    /// isRestoring true means restoring a state saved in an earlier scene: no voice line, and particles
    /// play after the move.
    /// </summary>
    void OnWearSport(bool isRestoring) {
        SetDragEnable(false);
        SetTouchEnable(false);
        m_drag.enabled = false;
        tool_default_Image.gameObject.SetActive(false);
        clothBottom.gameObject.SetActive(true);
        clothBottom.sprite = bottomSpriteAfter;

        if (!isRestoring)
        {
            // The live wear swaps the girls at once and plays the voice line; particles follow
            // below.
            sportGirl.SetActive(true);
            nerdyGirl.SetActive(false);
            AudioManager.Instance.PlaySoundEffect("Sound/Lv1/1- Oh, it's so tight!", 1, 0);
        }
        else
        {
            sportGirl.SetActive(true);
            nerdyGirl.SetActive(false);
            // When restoring, the sporty girl slides to x = 0.97 first and the particles play when
            // that move ends.
            sportGirl.transform.DOMoveX(0.97f, 1).OnComplete(delegate
            {
                showToolParticles(Vector3.zero);
            });
        }

        if (!isRestoring)
        {
            showToolParticles(Vector3.zero);
        }
        m_drag.enabled = false;
        m_drag.canDrag = false;
        // Sets the static flag, so a later entry into the scene calls init(true) and restores this
        // state.
        ExerciseUI.FinishWear();
        StartCoroutine(ShowPlate());
    }

    /// <summary>
    /// Waits one second after wearing, then pops the tool plate.
    /// </summary>
    IEnumerator ShowPlate()
    {
        yield return new WaitForSeconds(1);
        ExerciseUI._instance.ShowToolPlate();
    }

}
