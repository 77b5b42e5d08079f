using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sound effects, music and the background music. Created on first use and kept across
/// scenes; a destroyed one is made again.
/// </summary>
public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// A playing clip, found by its Resources path or, for music, its id.
    /// </summary>
    private class Sound
    {
        public string path;
        public string id;
        public AudioSource source;
    }

    private static AudioManager _instance;
    public static AudioManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("AudioManager");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<AudioManager>();
            }
            return _instance;
        }
    }

    private AudioSource m_bgSource;
    private List<Sound> m_sounds = new List<Sound>();

    public void PlaySoundEffect(string path, float volume = 1f, float delay = 0f)
    {
        StartCoroutine(DelayPlay(path, null, volume, delay));
    }

    public void PlaySoundEffect(AudioClip clip, float volume = 1f, float delay = 0f)
    {
        StartCoroutine(DelayPlay(clip.name, clip, volume, delay));
    }

    public void StopSoundEffect(string path)
    {
        Stop(path, null);
    }

    /// <summary>
    /// Plays the Resources clip at path and returns its id for StopMusicByGUID (empty if the clip
    /// is missing). With unique, the path's other sounds stop first.
    /// </summary>
    public string PlayMusic(string path, float volume = 1f, bool loop = true, bool unique = false)
    {
        if (unique)
        {
            Stop(path, null);
        }
        Sound sound = Play(path, Resources.Load<AudioClip>(path), volume, loop);
        return sound == null ? string.Empty : sound.id;
    }

    public void StopMusicByGUID(string id)
    {
        Stop(null, id);
    }

    public void StopMusicByPath(string path)
    {
        Stop(path, null);
    }

    /// <summary>
    /// Does not restart the clip if it is already playing.
    /// </summary>
    public void PlayBgMusic(AudioClip clip, bool loop)
    {
        if (clip == null)
        {
            return;
        }
        if (m_bgSource == null)
        {
            m_bgSource = gameObject.AddComponent<AudioSource>();
        }
        if (m_bgSource.clip == clip && m_bgSource.isPlaying)
        {
            return;
        }
        m_bgSource.clip = clip;
        m_bgSource.loop = loop;
        m_bgSource.Play();
    }

    public void StopBgMusic()
    {
        if (m_bgSource != null)
        {
            m_bgSource.Stop();
        }
    }

    /// <summary>
    /// Stops the background music, every sound, and the delayed ones not started yet.
    /// </summary>
    public void StopAll()
    {
        StopAllCoroutines();
        StopBgMusic();
        foreach (Sound sound in m_sounds)
        {
            sound.source.Stop();
        }
    }

    /// <summary>
    /// Saves the sound setting and mutes or unmutes everything.
    /// </summary>
    public void OnAudioChange(bool isOn)
    {
        GameData.Instance.AudioOn = isOn;
        AudioListener.volume = isOn ? 1 : 0;
    }

    private IEnumerator DelayPlay(string path, AudioClip clip, float volume, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        Play(path, clip == null ? Resources.Load<AudioClip>(path) : clip, volume, false);
    }

    private Sound Play(string path, AudioClip clip, float volume, bool loop)
    {
        if (clip == null)
        {
            Debug.LogWarning("Sound not found: " + path);
            return null;
        }
        Sound sound = new Sound();
        sound.path = path;
        sound.id = System.Guid.NewGuid().ToString();
        sound.source = gameObject.AddComponent<AudioSource>();
        sound.source.clip = clip;
        sound.source.volume = volume;
        sound.source.loop = loop;
        sound.source.Play();
        m_sounds.Add(sound);
        return sound;
    }

    /// <summary>
    /// Stops the sounds with that path or that id.
    /// </summary>
    private void Stop(string path, string id)
    {
        foreach (Sound sound in m_sounds)
        {
            if (sound.path == path || sound.id == id)
            {
                sound.source.Stop();
            }
        }
    }

    /// <summary>
    /// Frees the sources whose clip has ended or was stopped.
    /// </summary>
    void Update()
    {
        for (int i = m_sounds.Count - 1; i >= 0; i--)
        {
            AudioSource source = m_sounds[i].source;
            if (source == null || !source.isPlaying)
            {
                if (source != null)
                {
                    Destroy(source);
                }
                m_sounds.RemoveAt(i);
            }
        }
    }
}
