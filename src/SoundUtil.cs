using UnityEngine;

public class SoundUtil : MonoBehaviour
{
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="audio"></param>
    public static void PlayBGM(AudioSource audio)
    {
        if (null == audio)
        {
            return;
        }
        // While the global listener is paused, this returns without starting anything, so the
        // sound stays silent after the pause ends.
        if (AudioListener.pause)
        {
            return;
        }
        // Calling Play on a source that is already playing restarts it from the beginning, so
        // music that is playing carries on untouched.
        if (!audio.isPlaying)
        {
            audio.Stop();
            audio.Play();
        }
    }

    /// <summary>
    /// 播放
    /// </summary>
    /// <param name="audio"></param>
    public static void Play(AudioSource audio)
    {
        if (null == audio)
        {
            return;
        }
        if (AudioListener.pause)
        {
            return;
        }
        if (!audio.isPlaying)
        {
            audio.Stop();
        }
        audio.Play();
    }

    /// <summary>
    /// 停止
    /// </summary>
    /// <param name="audio"></param>
    public static void Stop(AudioSource audio)
    {
        if (null == audio)
        {
            return;
        }
        // While the listener is paused, the sound is stopped all the same, so it stays silent once
        // the pause is lifted.
        if (AudioListener.pause)
        {
            audio.Stop();
            return;
        }
        if (audio.isPlaying)
        {
            audio.Stop();
        }
    }
}
