/*
 * Drives a Spine character that runs while taps keep coming. Each Run call restarts a countdown of
 * runTime seconds, and when it expires the character returns to standby. Calls made while already
 * running add 0.3 to the speed, which Update bleeds off by 0.003 per frame. setSpeed clamps speed
 * between 1 and 2 and multiplies it by speedScale for the animation time scale. Entering a run
 * starts looped running and voice sounds plus particles, and standby stops them.
 */
using System;
using UnityEngine;
using Spine.Unity;
using DG.Tweening; 

public class RunCharacter : MonoBehaviour {
    public string standbyAnimationName = "Standby";
    public string runAnimationName = "run";
    public float speedScale = 1f;
    public float runTime = 1f;
    public ParticleSystem runParticle;

    private float m_runSpeed = 1f;

    private bool m_runEnable;
    private bool m_isRuning;
    private float m_leftTime;

    private SkeletonAnimation m_skeletonAnimation;
    /// <summary>
    /// An empty id means no sound is playing. The ids returned by PlayMusic are kept so those exact
    /// sounds can be stopped.
    /// </summary>
    private string m_runningSoundId = string.Empty;
    private string m_voiceSoundId = string.Empty;

    public bool runEnable
    {
        set
        {
            m_runEnable = value;
        }
    }

    void Start()
    {
        m_skeletonAnimation = GetComponent<SkeletonAnimation>();
        setSpeed(1f);

        if(runParticle != null)
        {
            runParticle.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (m_runSpeed > 1)
        {
            // Decay is per frame: from 2 at 60 frames a second, speed takes about 5.6 s to settle
            // back to 1.
            setSpeed(m_runSpeed - 0.003f);
        }

        if (m_leftTime > 0)
        {
            m_leftTime -= Time.deltaTime;
            if (m_leftTime <= 0)
            {
                characterStandby();
            }
        }
    }

    public void reset()
    {
        m_leftTime = 0;
    }

    public void Run()
    {
        // Run calls made before runEnable is set to true are ignored.
        if (!m_runEnable)
        {
            return;
        }

        m_leftTime = runTime;
        characterRun();
    }

    public void stopRun()
    {
        characterStandby();
    }

    private void characterRun()
    {
        if (m_isRuning)
        {
            // When already running, the speed is boosted instead of restarting the animation, e.g.
            // 1.0 becomes 1.3, capped at 2.
            setSpeed(m_runSpeed + 0.3f);
            return;
        }

        // Pose and tracks are reset so the run animation starts from the setup pose.
        m_skeletonAnimation.skeleton.SetToSetupPose();
        m_skeletonAnimation.state.ClearTracks();
        m_skeletonAnimation.state.SetAnimation(0, runAnimationName, true);
        playSound();

        m_isRuning = true;

        if(runParticle != null)
        {
            runParticle.gameObject.SetActive(true);
            runParticle.Play();
        }
    }

    private void playSound()
    {
        if (string.IsNullOrEmpty(m_runningSoundId))
        {
            m_runningSoundId = AudioManager.Instance.PlayMusic("Sound/Training/running", 1f, true, false);
            m_voiceSoundId = AudioManager.Instance.PlayMusic("Sound/Training/hannah13", 1f, true, false);
        }
    }

    private void stopSound()
    {
        if (!string.IsNullOrEmpty(m_runningSoundId))
        {
            AudioManager.Instance.StopMusicByGUID(m_runningSoundId);
            AudioManager.Instance.StopMusicByGUID(m_voiceSoundId);

            m_runningSoundId = string.Empty;
            m_voiceSoundId = string.Empty;
        }
    }

    private void characterStandby()
    {
        // This guard means stopRun after the timer has already switched to standby does nothing.
        if (!m_isRuning)
        {
            return;
        }

        m_skeletonAnimation.skeleton.SetToSetupPose();
        m_skeletonAnimation.state.ClearTracks();
        m_skeletonAnimation.state.SetAnimation(0, standbyAnimationName, true);
        setSpeed(1f);
        stopSound();
        m_isRuning = false;

        if (runParticle != null)
        {
            runParticle.gameObject.SetActive(false);
        }
    }

    private void setSpeed(float speed)
    {
        // Clamp examples: 2.3 becomes 2, and 0.997 becomes 1.
        if (speed > 2f)
        {
            speed = 2f;
        }
        else if (speed < 1f)
        {
            speed = 1f;
        }

        m_runSpeed = speed;
        m_skeletonAnimation.timeScale = m_runSpeed * speedScale;
    }

    public event Action OnRunOnce;
}
