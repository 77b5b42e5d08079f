/*
 * Spray tool that fades in the rubbed sprite. Each rub sets the sprite's alpha from how far its
 * per-collider count has reached toward rubCount. When rubbing ends it plays a sparkle, hides the
 * drag particle, returns the tool and reports tool4. Half a second later it finishes and locks
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class SprayTool : RubTool {
    public SpriteRenderer ring;
    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        dragingParticle.gameObject.SetActive(true);
        WeddingRingUI._instance.ShowBoxAndHideDesk();
    }
    protected override void OnRub(Collider2D col)
    {
        base.OnRub(col);
        SpriteRenderer spriteRenderer=col.transform.GetComponent<SpriteRenderer>();
        if(spriteRenderer!=null)
        {
            // Example: rubCount 50 and a count of 20 give 1 - 30/50 = 0.4, and at a count of 50
            // the alpha reaches 1.
            float newAlpha=1-(float)(rubCount-getCount(col.name))/
                (float)rubCount;
            spriteRenderer.color=new Color(spriteRenderer.color.r,spriteRenderer.color.g,spriteRenderer.color.b,newAlpha); 
        }
    }
    protected override void OnRubEnd(Collider2D col)
    {
        base.OnRubEnd(col);
        AudioManager.Instance.PlaySoundEffect("Sound/Common/sparkling",1,0f);
        dragingParticle.gameObject.SetActive(false);
        m_drag.BackPosition ();
        StartCoroutine(Finish());
        WeddingRingUI._instance.CheckFinish("tool4");
    }
    private IEnumerator Finish()
    {
        yield return new WaitForSeconds(0.5f);
        finishTool ();
    }
    public override void finishTool()
    {
        base.finishTool();
        SetDragEnable(false);
        SetTouchEnable(false);
        m_drag.enabled=false;
    }
}
