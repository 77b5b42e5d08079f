/*
 * Counts rubs per collider name while the tool hovers over colliders. Only the first enabled
 * hovered collider is rubbed per hover call. OnRubEvent is raised for each rub until rubCount is
 * reached, and OnRubSuccessEvent on every hover after that. The rub sound is started through
 * PlayMusic, at most one at a time, and stopped 0.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RubTool : CollisionTriggerTool
{
    public event System.Action<RubTool> OnRubEvent;
    public event System.Action<RubTool> OnRubSuccessEvent;
    public int rubCount = 100;

    /// <summary>
    /// Keyed by GameObject name, so colliders that share a name also share a count.
    /// </summary>
    private Dictionary<string, int> rubedCountDic;

    //是否未开始就重置
    public bool resetOnStart = false;
    [Header("sound")]
    public string rubSoundpath = string.Empty;
    private string m_rubSoundId = string.Empty;

    protected override void Start()
    {
        base.Start();
        rubedCountDic = new Dictionary<string, int>();
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (Collider2D c in hoverObjs)
        {
            if (c.enabled)
            {
                rub(c);
                break;
            }
        }
    }

    protected override void OnDragToolBegin(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        updateContainer();
        base.OnDragToolBegin(drag, eventData);
        // With resetOnStart set, every drag starts the counts from zero, so rubCount must be
        // reached within one stroke.
        if (resetOnStart)
        {
            rubedCountDic.Clear();
        }
    }

    protected int getCount(string colName)
    {
        if (!rubedCountDic.ContainsKey(colName))
        {
            rubedCountDic[colName] = 0;
            return 0;
        }
        else
        {
            return rubedCountDic[colName];
        }
    }

    protected void setCount(string colName, int count)
    {
        rubedCountDic[colName] = count;
    }

    protected void rub(Collider2D col)
    {
        int count = getCount(col.name);
        // With rubCount 100, hovers 1 to 100 each count as a rub. From the 101st hover on, the
        // indicator named after the object is removed and OnRubEnd fires, and this repeats on
        // every later hover.
        if (count < rubCount)
        {
            setCount(col.name, count + 1);
            OnRub(col);
            playRubSound();
        }
        else
        {
            removeIndicator(col.gameObject.name);
            OnRubEnd(col);
        }
    }

    protected virtual void OnRub(Collider2D col)
    {
        if (OnRubEvent != null)
        {
            OnRubEvent(this);
        }
    }

    protected virtual void OnRubEnd(Collider2D col)
    {
        if (OnRubSuccessEvent != null)
        {
            OnRubSuccessEvent(this);
        }
    }

    void playRubSound()
    {
        // A new sound starts only after clearRubSound has emptied the id, so steady rubbing
        // restarts the sound about every 0.5 s instead of stacking copies.
        if (string.IsNullOrEmpty(m_rubSoundId) && !string.IsNullOrEmpty(rubSoundpath))
        {
            m_rubSoundId = AudioManager.Instance.PlayMusic(rubSoundpath);
            StartCoroutine(clearRubSound());
        }
    }

    IEnumerator clearRubSound()
    {
        yield return new WaitForSeconds(0.5f);
        if (!m_rubSoundId.Equals(string.Empty))
        {
            AudioManager.Instance.StopMusicByGUID(m_rubSoundId);
            m_rubSoundId = string.Empty;
        }
    }

    public override void ResetStatus()
    {
        base.ResetStatus();
        rubedCountDic.Clear();
    }
}
