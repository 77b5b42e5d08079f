/*
 * Runs a two-pass wipe: it paints until 85 percent of the grid points are covered, then erases
 * those same points until 85 percent again, which finishes the tool. checkPoint reports each new
 * point to CheckSuccess, and CheckSuccess drives MakeUpUI's slider across both passes.
 */
using UnityEngine;
using HighlightingSystem;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.EventSystems;
using System;
using Spine;

public class ContourTool : PainterTool {

    private bool isWiping;
    public GameObject dirty;
    /// <summary>
    /// Counts points over both passes. Unlike m_coverCount it is never reset, so the slider keeps
    /// rising through the erase pass.
    /// </summary>
    int totalCount;
    float rateValue;
    protected override void Start() {
        base.Start();
        rateValue = 85;
        totalCount = 0;
        isWiping = false;
    }
    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
       
        MakeUpUI._instance.slider.gameObject.SetActive(true);
    }
    public override void showIndicators() {
        
    }
    /// <summary>
    /// Records at most one new child point per call. The key is the child's world x and y joined by
    /// a hyphen, and a point counts only if that key is unseen and the child lies within
    /// checkGridSize of the trigger position.
    /// </summary>
    protected override void checkPoint(Collider2D col,Vector3 trigerPos) {
        for (int i = 0; i < col.transform.childCount; i++) {
            Vector3 target = col.transform.GetChild(i).position;
            String key = target.x + "-" + target.y;

            if (!pointsDictionary.ContainsKey(key) && (Vector2.Distance(target, trigerPos) < checkGridSize)) {
                pointsDictionary[key] = true;
                m_coverCount ++;
                totalCount ++;
                CheckSuccess();
                break;
            }
        }
    }
    /// <summary>
    /// Example: with m_totalCount at 40, 34 points give 85 percent and the slider reads 34/80 =
    /// 0.425. The erase pass ends near 68/80, and the slider is then set to 1.
    /// </summary>
    protected override void CheckSuccess() {
        float percent = m_coverCount * 100f / m_totalCount;
        Debug.Log("Cover Count " + m_coverCount + "Total Cover " + m_totalCount + " Rate " + percent);
        MakeUpUI._instance.slider.value = totalCount*1f / (m_totalCount*2);
        if (percent >= rateValue) {
            if (!isWiping) {
                m_coverCount = 0;
                isWiping = true;
                paintCanva.isErase = true;
                // Clearing the keys lets the same points count again while erasing.
                pointsDictionary.Clear();
                rateValue = 85;
            } else {
                MakeUpUI._instance.slider.value = 1;
                paintCanva.ClearCanvas();
                finishTool();
                dirty.SetActive(false);
                m_drag.BackPosition();
                MakeUpUI._instance.CheckFinish(gameObject.name);
                AudioManager.Instance.PlaySoundEffect("Sound/Common/perfect", 1, 0);
                MakeUpUI._instance.slider.gameObject.SetActive(false);
            }
        }
    }
    public override void finishTool() {
        base.finishTool();
        SetDragEnable(false);
        SetTouchEnable(false);
        this.m_drag.enabled = false;
    }

}
