// Stand-in for Unity's AudioClip, AudioSource and AudioListener (runs the game's code here; not the engine).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Seconds; a placeholder clip lasts 1 s.
        public float length { get; set; } = 1f;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    // Plays nothing: prints what it would play and keeps isPlaying for the clip's length of game time.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool m_playing;
        float m_start;

        public bool isPlaying
        {
            get { return m_playing && clip != null && (loop || Time.time - m_start < clip.length); }
        }

        public void Play()
        {
            Console.WriteLine("AudioSource plays " + (clip != null ? clip.name : "nothing") + (loop ? " (loop)" : ""));
            m_playing = true;
            m_start = Time.time;
        }

        public void Stop()
        {
            m_playing = false;
        }
    }
}
