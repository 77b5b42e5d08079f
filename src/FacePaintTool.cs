/*
 * Shows painting coverage on the shared slider, resetting it at each drag start. Once coverage
 * passes 97 percent, the tool finishes, returns to its place, locks input and opens the facial
 * mask panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FacePaintTool : PainterTool
{
    protected override void Start()
    {
        base.Start();
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        SpaUI._instance.slider.value = 0;
        SpaUI._instance.slider.gameObject.SetActive(true);
    }

	protected override void CheckSuccess()
	{
		float rate = m_coverCount * 100f / m_totalCount;
		Debug.Log("Cover Count " + m_coverCount + "Total Cover " + m_totalCount + " Rate " + rate);
        // The slider reaches 1 exactly at the 97 percent threshold.
        SpaUI._instance.slider.value = rate / 97;
        if (rate > 97)
		{
			finishTool();
			removeIndicators();
			m_drag.BackPosition();
            SetTouchEnable(false);
            SetDragEnable(false);
            SpaUI._instance.ShowFacialMaskPanel();
            SpaUI._instance.slider.gameObject.SetActive(false);
        }
	}
}
