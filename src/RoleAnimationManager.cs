using System.Collections;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// The spa girl's moods: each plays once on her skeleton, then she stands by again.
/// </summary>
public class RoleAnimationManager : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    public string sadAnimation = "lv2_sad";
    public string happyAnimation = "lv2_happy";
    public string standAnimation = "lv2_stand_by";

    public IEnumerator Sad()
    {
        return PlayOnce(sadAnimation);
    }

    public IEnumerator Happy()
    {
        return PlayOnce(happyAnimation);
    }

    /// <summary>
    /// A mood started before this one ends replaces it; this one then never completes and the
    /// newer one goes back to standing.
    /// </summary>
    private IEnumerator PlayOnce(string animationName)
    {
        bool done = false;
        skeletonAnimation.state.SetAnimation(0, animationName, false).Complete += delegate { done = true; };
        while (!done)
        {
            yield return null;
        }
        skeletonAnimation.state.SetAnimation(0, standAnimation, true);
    }
}
