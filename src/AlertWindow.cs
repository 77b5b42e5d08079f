/*
 * A popup that shows a text message and closes itself once it has been open for WindowDuration
 * seconds, 1.2 by default.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AlertWindow : PopWindow
{
    public Text msgText;
    
    [System.NonSerialized]
    public float WindowDuration = 1.2f;
    float m_ExistTime;

    public override void Start()
    {
        base.Start();
    }
    public void SetText(string msg)
    {
        msgText.text = msg;
    }
    void Update()
    {
        m_ExistTime += Time.deltaTime;
        if (m_ExistTime >= WindowDuration)
        {
            Close();
        }
    }
}
