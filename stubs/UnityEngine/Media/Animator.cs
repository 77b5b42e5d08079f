// Stand-in for Unity's Animator and AnimationEvent (runs the game's code here; not the engine).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    // Every state lasts 1 s; its time runs with game time.
    public class Animator : Behaviour
    {
        string m_state = "";
        float m_time0;
        float m_start;

        // Without a time, playing the current state goes on; another state starts from 0.
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (stateName == m_state)
                {
                    return;
                }
                normalizedTime = 0;
            }
            m_state = stateName;
            m_time0 = normalizedTime;
            m_start = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = m_time0 + (Time.time - m_start) };
        }
    }

    public class AnimationEvent
    {
        public string stringParameter = "";
        public int intParameter;
        public float floatParameter;
    }
}
