/*
 * Picks a looping Spine animation by animationType: None hides the object, Light plays light, and
 * Speaker plays SoundBox.
 */
using UnityEngine;
using Spine.Unity;

public class SpeakerAndLight : MonoBehaviour
{
    public enum AnimationType
    {
        None,
        Speaker,
        Light
    }

    public AnimationType animationType;

    void Start()
    {
        if(animationType == AnimationType.None)
        {
            gameObject.SetActive(false);
        }
        else
        {
            string aniName = string.Empty;
            if(animationType == AnimationType.Light)
            {
                aniName = "light";
            }
            else
            {
                // Any type other than None and Light plays SoundBox.
                aniName = "SoundBox";
            }
            SkeletonAnimation sa = GetComponent<SkeletonAnimation>();
            sa.state.SetAnimation(0, aniName, true);
        }
    }
}
