/*
 * Plays one-shot sound effects and looping background music from a single component that the
 * Instance getter creates on a persistent object on first use. Awake gives it two AudioSources,
 * one for effects and one set to loop for music, preloads seven clips and reads the effect switch
 * from PlayerConfig. Effects are loaded by path built from the enum name and an index, and the
 * effect switch gates only PlayAudio; music is paused and resumed on its own.
 */
using UnityEngine;

/*---------------------------------------------*/
//声音管理：背景音乐和音效的播放与开关
/*---------------------------------------------*/
public class AudioManager : MonoBehaviour
{
    public enum GlobalType
    {
        Button,
        Animals,
        Other,
    }

    public enum AudioEffect
    {
        fruit,
        UI_buttonswitch,
        super_power_candy_rain_idle,
    }

    public enum BackgroundMusic
    {
        game,
    }

    public enum Other
    {
        remainTime,
        success,
        fail,
    }

    private static AudioManager instance;

    /// <summary>
    /// Created on first use on its own object, kept across scenes.
    /// </summary>
    public static AudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("AudioManager");
                DontDestroyOnLoad(go);
                // AddComponent runs Awake at once, and Awake already sets instance, so this
                // assignment stores the same component.
                instance = go.AddComponent<AudioManager>();
            }
            return instance;
        }
    }

    public AudioSource audioSource;
    public AudioSource musicSource;
    public AudioClip[] otherEffect;
    public bool isEffectOn = true;

    void Awake()
    {
        // A copy placed in a scene also becomes the instance through this line, replacing any
        // earlier one.
        instance = this;
        audioSource = gameObject.AddComponent<AudioSource>();
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
        otherEffect = new AudioClip[7];
        for (int i = 0; i < otherEffect.Length; i++)
        {
            // Paths run "Audio/other0" to "Audio/other6"; Resources.Load gives null for a missing
            // clip, which is stored as is.
            otherEffect[i] = Resources.Load<AudioClip>("Audio/other" + i);
        }
        isEffectOn = PlayerConfig.GetInstance().isAudio;
    }

    public void PlayAudio(GlobalType type, GameObject o)
    {
        PlayAudio(type, o, 3);
    }

    public void PlayAudio(GlobalType type, GameObject o, int index)
    {
        // While effects are off, calls are dropped, not queued for later.
        if (!isEffectOn)
            return;
        // The enum's name plus the index makes the path: (Button, 3) loads "Audio/Button3".
        audioSource.PlayOneShot(Resources.Load<AudioClip>("Audio/" + type + index));
    }

    public void PlayBackground(BackgroundMusic music)
    {
        // BackgroundMusic.game loads "Audio/game"; it repeats because Awake set loop.
        musicSource.clip = Resources.Load<AudioClip>("Audio/" + music);
        musicSource.Play();
    }

    public void addOther(Other other)
    {
        // The enum value is the index: Other.fail is 2, so this plays "Audio/Other2".
        PlayAudio(GlobalType.Other, gameObject, (int)other);
    }

    /// <summary>
    /// 关闭背景音乐
    /// </summary>
    public void pause()
    {
        musicSource.Pause();
    }

    public void unPause()
    {
        musicSource.UnPause();
    }

    /// <summary>
    /// 关闭音效
    /// </summary>
    public void pauseAudio()
    {
        // Only later effects are skipped; a one-shot already playing runs to its end.
        isEffectOn = false;
    }

    public void playAudio()
    {
        isEffectOn = true;
    }
}
