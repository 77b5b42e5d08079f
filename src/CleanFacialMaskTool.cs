/*
 * Tracks how much of a face area one drag has wiped. The child transforms of each collider act as
 * checkpoints, and a checkpoint counts once when the drag's trigger point comes within
 * checkGridSize of it. While dragging, the tool also erases the paint canvas at that same point,
 * so the visible wipe and the counted coverage follow one path. Coverage drives the shared slider.
 * Once coverage passes 90 percent, the drag stops, the freckle fades, and a half-second coroutine
 * calls finishTool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening; 

public class CleanFacialMaskTool : CollisionTriggerTool
{
	public SpriteRenderer freckle;
	public RenderTexturePainter facePaintCanva;
	public float checkGridSize = 0.3f;

	/// <summary>
	/// Keys are the checkpoint's world x and y joined by a dash, so a point reached again on a
	/// later pass is not counted twice.
	/// </summary>
	private Dictionary<string, bool> pointsDictionary;
	private int m_totalCount;
	private int m_coverCount;

	protected override void Start()
	{
		base.Start();

		facePaintCanva.isErase = true;
		m_totalCount = 0;
		m_coverCount = 0;
		pointsDictionary = new Dictionary<string, bool>();

		foreach (Collider2D col in colliders)
		{
			// The total is the sum of child counts across all colliders, which matches the
			// children that checkPoint walks.
			m_totalCount += col.transform.childCount;
        }

        SpaUI._instance.slider.value = 0;
    }

	protected override void OnToolHover(Collider2D[] hoverObjs)
	{
		foreach (Collider2D col in hoverObjs)
		{
			if (col.enabled)
			{
				// Uses the drag's trigger point when one is set, otherwise the dragged object
				// itself. Only the first enabled collider is checked on each hover call.
				checkPoint(col, (m_drag.triggerPos != null ? m_drag.triggerPos : m_drag.dragTarget).position);
				break;
			}
		}
	}

	public override void showIndicators()
	{
	}

    protected override void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragTool(drag, eventData);
        SpaUI._instance.slider.gameObject.SetActive(true);
        var pos = m_drag.triggerPos != null ? m_drag.triggerPos : m_drag.dragTarget;
        // Drawing takes screen coordinates, so the world position of the same point used for
        // coverage is converted through the main camera.
        facePaintCanva.Drawing(Camera.main.WorldToScreenPoint(pos.position), null, false);
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        facePaintCanva.EndDraw();
    }

    private void checkPoint(Collider2D col, Vector3 trigerPos)
	{

        for (int i = 0; i < col.transform.childCount; i++)
        {
            Vector3 point = col.transform.GetChild(i).position;
            string key = point.x + "-" + point.y;
            if (!pointsDictionary.ContainsKey(key) && Vector2.Distance(point, trigerPos) < checkGridSize)
            {
                pointsDictionary[key] = true;
                m_coverCount++;
                checkSuccess();
                // At most one new checkpoint is counted per hover call, even when several are
                // within range.
                break;
            }
        }
	}

	private void checkSuccess()
	{
		float rate = m_coverCount * 100f / m_totalCount;
		Debug.Log("Cover Count " + m_coverCount + "Total Cover " + m_totalCount + " Rate " + rate);
        // Dividing by 93 puts the slider slightly ahead of the rate: at 90 percent it reads about
        // 0.97, and it reaches 1 at 93.
        SpaUI._instance.slider.value = rate / 93;

        // The drag stops here, so no later point of the stroke runs this block again.
        if (rate > 90)
        {
            m_drag.enabled = false;
            facePaintCanva.ClearCanvas();
            SpaUI._instance.slider.gameObject.SetActive(false);
            AudioManager.Instance.StopMusicByPath("Sound/Lv2/showerhead_use");
            removeIndicators();
            freckle.DOFade(0, 1f);
            m_drag.BackPosition();
            StartCoroutine(Finish());

            facePaintCanva.gameObject.SetActive(false);
            AudioManager.Instance.PlaySoundEffect("Sound/Common/Nice");
            // CheckFinish runs again in finishTool after 0.5 s; onToolDone counts the name once.
            SpaUI._instance.CheckFinish(gameObject.name);
        }
	}

    /// <summary>
    /// Runs finishTool 0.5 s after the success block has sent the drag back to its position.
    /// </summary>
    private IEnumerator Finish()
    {
        yield return new WaitForSeconds(0.5f);
        finishTool();
    }

    public override void finishTool()
    {
        base.finishTool();

        SpaUI._instance.CheckFinish(gameObject.name);
        SetDragEnable(false);
        SetTouchEnable(false);
        m_drag.enabled = false;
    }
}
