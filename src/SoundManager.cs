/*
 * A singleton that plays background music and sound effects on a persistent GameObject created on
 * first use. Music uses one looping AudioSource and effects share another through PlayOneShot,
 * each added only when first needed. The sound and vibrate switches are saved under SoundKey and
 * VibrateKey; Init reads them back, and until it runs both default to on.
 */
using UnityEngine;

public class SoundManager : SingleBase<SoundManager>
{
    GameObject soundObj;
    GameObject SoundObj
    {
        get
        {
            if (soundObj == null)
            {
                soundObj = new GameObject("SoundManager");
                Object.DontDestroyOnLoad(soundObj);
            }
            return soundObj;
        }
    }

    AudioSource soundSource;
    AudioSource musicSource;
    bool isSound = true;
    public bool IsSound
    {
        get
        {
            return isSound;
        }

        set
        {
            isSound = value;
            // With a music source already made, toggling only pauses or resumes it; without one,
            // turning sound on starts BGM, while turning it off calls PlaySound, which returns at
            // once because IsSound is false.
            if (musicSource != null)
            {
                if (isSound)
                {
                    musicSource.Play();
                }
                else
                {
                    musicSource.Pause();
                }
            }
            else
            {
                PlaySound(SoundName.BGM, true);
            }
            PlayerPrefs.SetInt("SoundKey", value ? 1 : 0);
        }
    }

    bool isVibrate = true;
    public bool IsVibrate
    {
        get
        {
            return isVibrate;
        }

        set
        {
            isVibrate = value;
            PlayerPrefs.SetInt("VibrateKey", value ? 1 : 0);
        }
    }

    public void Init()
    {
        isSound = PlayerPrefs.GetInt("SoundKey", 1) == 1;
        isVibrate = PlayerPrefs.GetInt("VibrateKey", 1) == 1;
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="soundName">音效名</param>
    /// <param name="isBgm">是否背景音乐</param>
    public void PlaySound(SoundName soundName, bool isBgm = false)
    {
        PlaySound(soundName.ToString(), isBgm);
    }

    /// <summary>
    /// async void, so the caller cannot await it; a clip that still has to load plays only once
    /// loading completes.
    /// </summary>
    public async void PlaySound(string soundName, bool isBgm = false)
    {
        if (IsSound)
        {
            AudioClip clip = await ResourcesManager.GetAudioClip(soundName);
            // Sound may have been turned off while the clip loaded.
            if (clip == null || !IsSound) return;
            if (isBgm)
            {
                if (musicSource == null)
                {
                    musicSource = SoundObj.AddComponent<AudioSource>();
                }
                // Replacing the clip and calling Play switches the music, so only one background
                // track plays at a time.
                musicSource.clip = clip;
                musicSource.loop = true;
                musicSource.Play();
            }
            else
            {
                if (soundSource == null)
                {
                    soundSource = SoundObj.AddComponent<AudioSource>();
                }
                soundSource.PlayOneShot(clip);
            }

        }
    }

    public void Vibrate()
    {
        if (IsVibrate)
        {
            VibrateManager.Vibrate(100);
        }
    }
}
