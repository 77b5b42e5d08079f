/*
 * Pours juice into the juicer pop-up once the blender is dragged onto a hover target. OnToolHover
 * locks the drag, moves and tilts the blender, then starts PourJuice. Update then fills the juice
 * image over fill_time seconds and calls Finish. Finish returns the tool and, a second later,
 * closes JuicerManager with autoClose set, which lets that window raise its FinishEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BlenderTool : CollisionTriggerTool
{
    public Sprite hoverSprite;
    public Image liquid;
    public Image flow;
    public Image juice;
    public Sprite defult; 

    private float cur_time;
    private float fill_time;
    private bool startPour;

    protected override void Start()
    {
        base.Start();
        cur_time = 0;
        fill_time = 3f;
        startPour = false;
        liquid.gameObject.SetActive(false);
        flow.gameObject.SetActive(false);
    }

    public override void showIndicators() {
        // do nothing
    }

    protected override void OnToolHover(Collider2D[] hoverObjs) {
		if (hoverObjs != null) {
            Debug.Log ("OnToolHover !!!! ");
            tool_default_Image.sprite = hoverSprite;
            m_drag.releaseAutoBack = false;
            m_drag.enabled = false;
            m_drag.canDrag = false;
            // Local position the blender moves to before tilting; the move snaps to whole units
            // because of the true argument.
            Vector3 endPos = new Vector3(64, -75, 0);

            liquid.gameObject.SetActive(true);
            // The steps are chained through OnComplete: move for 1 s, tilt to -21 degrees for 1 s,
            // then show the stream and start pouring.
            transform.DOLocalMove(endPos, 1f, true).OnComplete(delegate {
                transform.DOLocalRotate(new Vector3(0,0,-21),1f).OnComplete(delegate {
                flow.gameObject.SetActive(true);
                PourJuice();
                });
            });
        }
    }


    private void Update()
    {
        if (startPour)
        {
            cur_time += Time.deltaTime;
            // Linear fill; with fill_time 3, after 1.5 s fillAmount is 0.5.
            juice.fillAmount = cur_time / fill_time;
            if (cur_time >= fill_time)
            {
                // Cleared before Finish so Update stops counting and Finish runs only once.
                startPour = false;
                Finish();
            }
            // Reached at about 2.55 s of a 3 s pour, so the stream fades out as the fill ends.
            if (juice.fillAmount >= 0.85f)
            {
                flow.DOFade(0, 1);
            }
        }
    }

    void Finish()
    {
        m_tool_default_sprite = defult;
        m_drag.BackPosition();
        StartCoroutine(Hide());
        
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(1f);
        // Setting autoClose before Close makes JuicerManager.OnClosed raise FinishEvent, which
        // JuicerTool uses to start drinking.
        JuicerManager._instance.autoClose = true;
        JuicerManager._instance.Close();
    }

    private void PourJuice()
    {
        startPour = true;
        AudioManager.Instance.PlaySoundEffect("Sound/Lv1/water_pour", 1, 0);
        // The liquid fades over fill_time + 1 seconds, one second longer than the fill, and the
        // pour sound stops when that fade ends.
        liquid.DOFade(0, fill_time + 1).OnComplete(delegate
        {
            AudioManager.Instance.StopSoundEffect("Sound/Lv1/water_pour");
        });
    }

}
