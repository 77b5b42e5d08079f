/*
 * Lets the player drag the juicer onto the girl; this opens the JuicerManager window and hooks
 * StartDrinking to its FinishEvent. After the blender pours and the window closes with autoClose
 * set, the drink level drains over drinkTime seconds. When it empties, the tool is finished,
 * ExerciseUI's juice flag is set, and particles play at the hovered collider.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class JuicerTool : CollisionTriggerTool
{
    /// <summary>
    /// Set after the first opening, so the mask and finger hint appear only on the first opening.
    /// </summary>
    bool firstShow;
    bool drinkJuice;
    public Image juice;
    float drinkTime;
    float cur_time;
    Transform paritcleTrans;

    protected override void Start()
    {
        base.Start();
        firstShow = true;
        drinkJuice = false;
        cur_time = 0;
        drinkTime = 3f;
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        if (m_drag.canDrag)
        {
            // The voice line plays only when the drag is allowed.
            AudioManager.Instance.PlaySoundEffect("Sound/Lv1/3 - Oh, I hate fruits and vegetables", 1, 0);
        }
    }


    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        // Opens the window once: later hovers of the same drag find it open.
        if (hoverObjs!=null && JuicerManager._instance == null)
        {
            // The first hovered collider is remembered so the finish particles play at its
            // position.
            paritcleTrans = hoverObjs[0].transform;
            JuicerManager juicer = Singleton<PopWindowMgr>.Instance.Open<JuicerManager>("Juicer", WindowAnimationType.ScaleFromCenter, null, null, null, false);
            juicer.FinishEvent += StartDrinking;
            if (firstShow)
            {
                juicer.ShowMaskAndFinger();
                firstShow = false;
            }
        }
    }
    
    private void Update()
    {
        if (drinkJuice)
        {
            cur_time += Time.deltaTime;
            // Drains linearly; with drinkTime 3, after 1.5 s fillAmount is 0.5.
            juice.fillAmount = 1 - (cur_time / drinkTime);
            // Image.fillAmount is clamped to 0..1, so once cur_time passes drinkTime the value is
            // exactly 0 and this branch runs.
            if (juice.fillAmount == 0)
            {
                AudioManager.Instance.StopMusicByPath("Sound/Lv1/Drink");
                drinkJuice = false;
                cur_time = 0;
                juice.transform.parent.gameObject.SetActive(false);
                finishTool();
                ExerciseUI.FinishJuice();
                ExerciseUI._instance.CheckFinish("juicer");
                SetDragEnable(false);
                SetTouchEnable(false);
                m_drag.enabled = false;
                showToolParticles(paritcleTrans.position);
            }
        } 
    }

    void StartDrinking()
    {
        // Locks the tool while drinking. The "juiceCheck" indicator is removed and the drink sound
        // plays as looping music until Update stops it.
        m_drag.canDrag = false;
        m_drag.enabled = false;
        removeIndicator("juiceCheck");
        drinkJuice = true;
        AudioManager.Instance.PlayMusic("Sound/Lv1/Drink",1, true, false);
        juice.transform.parent.gameObject.SetActive(true);

    }
}
