/*
 * Plays background music and sound effects through a lazily created singleton. The singleton owns
 * one persistent GameObject with two AudioSources, one for music and one for effects. All effects
 * share one source, so a new effect cuts off the one playing. Two switches gate playback. Turning
 * music back on resumes the last requested track, and a saved track name lets an earlier track
 * come back after a temporary one.
 */
using UnityEngine;

/// <summary>
/// 声音管理
/// </summary>
public class AudioManager
{
    private AudioSource mMusicSource;
    private AudioSource mEffectSource;
    private bool mIsMusic = true; //背景音乐开关
    private bool mIsEffect = true;  //音效开关
    private string mMusicPlaying;
    private string mMusicBackup;

    private static AudioManager mInstance = null;

    /// <summary>
    /// Effects load from the Sound folder at normal pitch.
    /// </summary>
    public void PlaySoundByName(string name)
    {
        PlaySoundByName("Sound", name, 1.0f);
    }
    public void PlaySoundByName(string name, float delay)
    {
        PlaySoundByName("Sound", name, 1.0f, delay);
    }

    public void PlaySoundByName(string folder, string name, float pitch)
    {
        // With effects switched off or no source, nothing is loaded.
        if (!mIsEffect || mEffectSource == null) return;

        string path = AssetURI.GetAudioPath(folder, name);
        var audioClip = AssetManager.Load<AudioClip>(path);

        if (audioClip == null) return;
        mEffectSource.clip = audioClip;
        mEffectSource.loop = false;
        mEffectSource.time = 0;
        mEffectSource.pitch = pitch;
        mEffectSource.Play();
    }

    public void PlaySoundByName(string folder, string name, float pitch, float delay)
    {
        if (!mIsEffect || mEffectSource == null) return;

        string path = AssetURI.GetAudioPath(folder, name);
        var audioClip = AssetManager.Load<AudioClip>(path);

        if (audioClip == null) return;
        mEffectSource.clip = audioClip;
        mEffectSource.loop = false;
        mEffectSource.time = 0;
        mEffectSource.pitch = pitch;
        mEffectSource.PlayDelayed(delay);
    }

    public void StopSound()
    {
        if (mEffectSource == null) return;
        mEffectSource.Stop();
    }

    /// <summary>
    /// The name is recorded as the current track before the switch and clip checks, so a track
    /// asked for while music is off starts once IsMusic is set true. Asking for the track already
    /// playing does nothing.
    /// </summary>
    public void PlayMusic(string name, bool save = true, bool loop = true)
    {
        if (name == null || name == string.Empty)
            return;

        if (mMusicPlaying == name && mMusicSource.isPlaying)
            return;
        mMusicPlaying = name;
        if (!mIsMusic || mMusicSource == null) return;
        string path = AssetURI.GetAudioPath("Music", name);
        var bgMusic = AssetManager.Load<AudioClip>(path);
        if (bgMusic == null) return;
        mMusicSource.clip = bgMusic;
        mMusicSource.loop = loop;
        mMusicSource.time = 0;
        mMusicSource.Play();
        // save keeps the name for PlayMusicBack: after PlayMusic(city) and PlayMusic(battle,
        // false), PlayMusicBack plays city again.
        if (save)
        {
            mMusicBackup = name;
        }
    }

    public void StopMusic()
    {
        if (mMusicSource == null) return;
        mMusicSource.Stop();
    }

    public void PlayMusicBack()
    {
        PlayMusic(mMusicBackup, true);
    }

    /// <summary>
    /// 音乐开关
    /// </summary>
    public bool IsMusic
    {
        set
        {
            mIsMusic = value;
            if (value)
            {
                PlayMusic(mMusicPlaying);
            }
            else
            {
                StopMusic();
            }
        }
        get
        {
            return mIsMusic;
        }
    }

    /// <summary>
    /// 音效开关
    /// </summary>
    public bool IsSound
    {
        set
        {
            mIsEffect = value;
            // Switching effects off also stops the effect now playing; switching them on plays
            // nothing until the next request.
            if (!value)
            {
                StopSound();
            }
        }
        get
        {
            return mIsEffect;
        }
    }

    public static void PlaySound(string name)
    {
        GetInstance().PlaySoundByName(name);
    }
    /// <summary>
    /// 播放按钮点击音效
    /// </summary>
    public static void PlayButtonSound()
    {
        GetInstance().PlaySoundByName("click");
    }

    /// <summary>
    /// 播放关闭音效
    /// </summary>
    public static void PlayCloseSound()
    {
        GetInstance().PlaySoundByName("close");
    }

    public static AudioManager GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new AudioManager();
            GameObject go = new GameObject();
            // Keeping this object across scene loads lets music continue when scenes change.
            Object.DontDestroyOnLoad(go);
            go.name = "Audio";
            mInstance.mMusicSource = go.AddComponent<AudioSource>();
            mInstance.mEffectSource = go.AddComponent<AudioSource>();
        }
        return mInstance;
    }
}
