// Stand-in for Unity's ParticleSystem (runs the game's code here; not the engine).
namespace UnityEngine
{
    // Emits nothing; only remembers whether it plays.
    public class ParticleSystem : Component
    {
        public float duration = 5f;
        bool m_playing;

        public bool isPlaying
        {
            get { return m_playing; }
        }

        public void Play()
        {
            m_playing = true;
        }

        public void Stop()
        {
            m_playing = false;
        }
    }
}
