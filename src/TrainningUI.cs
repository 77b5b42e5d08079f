/*
 * Chains the start sequence: the tap prompt shows at start, a tap calls goStart.ShowGo, and when
 * that animation ends, ShowGame runs for subclasses to override.
 */
using UnityEngine;

public class TrainningUI : UIController
{
    public TapBegin tapBegin;
    public GoStart goStart;

    protected override void Start()
    {
        base.Start();

        tapBegin.ShowTap();
        tapBegin.OnTagBegin += () => { goStart.ShowGo();};

        goStart.AnimationEnd += ShowGame;
    }

    protected virtual void ShowGame()
    {

    }
}
