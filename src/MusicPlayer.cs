/*
 * Keeps the first MusicPlayer as instance and destroys the GameObjects of later copies, then plays
 * clips on its AudioSource.
 */
using UnityEngine;

/// <summary>
/// 背景音乐播放器
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    public static MusicPlayer instance;
    public float musicMaxVolume = 0f;   // 混音器里音乐的最大音量(dB)
    public float sfxMaxVolume = 0f;     // 混音器里音效的最大音量(dB)
    private AudioSource m_audio;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        m_audio = GetComponent<AudioSource>();
    }

    public void SetClip(AudioClip clip)
    {
        // Passing the clip that is already playing does nothing, so that clip is not restarted.
        if (m_audio.clip == clip && m_audio.isPlaying)
            return;

        m_audio.clip = clip;
        m_audio.Play();
    }

    public void StopPlay()
    {
        m_audio.Stop();
    }
}
