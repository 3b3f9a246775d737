/*
 * Owns background music and one-shot sound effects. Start makes sure a background AudioSource
 * exists, loads the "AudioEffect" prefab and uses this transform as the pool container. Each Play
 * method checks the sound setting, takes a pooled AudioEffect under that container and hands it a
 * clip loaded by name. SetBgMusic starts or stops the background source according to the settings.
 */
using UnityEngine;

public class AudioManger : SingletonMono<AudioManger>
{

    /// <summary>
    /// Background music source, reused from this object or added in InitBGMusic.
    /// </summary>
    AudioSource bgAS;


    /// <summary>
    /// The prefab is loaded in Start, so any Play call made before Start passes a null prefab to
    /// the pool.
    /// </summary>
    private GameObject audioEffectPre;
    /// <summary>
    /// Pooled AudioEffect objects live here. AudioEffect also reads this to hand itself back to the
    /// pool.
    /// </summary>
    public Transform audioContainer { get; private set; }

    /// <summary>
    /// One pool key is shared by every effect sound, so all of them draw from the same set of
    /// pooled objects.
    /// </summary>
    private const string audioEffectKey = "audioEffectKey";



    /// <summary>
    /// Resource names passed to resManager.LoadMusic.
    /// </summary>
    private const string buttonClickAudio = "btn_click";
    private const string bgAudio = "bkg_music";
    private const string errorAudio = "number-incorrect";


    private const string number_placed = "number-placed";
    private const string cell_erased = "cell-erased";
    private const string hint_placed = "hint-placed";
    private const string puzzle_complete = "puzzle-complete";
    private const string coin_increaing = "coin_increaing";



    private void Start()
    {
        InitBGMusic();
        //预制件
        audioEffectPre = ModuleManager.Instance.resManager.Load3DGameObject("AudioEffect");
        audioContainer = transform;
        // Keeps the manager and its pooled children alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    private void InitBGMusic()
    {
        bgAS = GetComponent<AudioSource>();

        // Falls back to adding a source when none is attached, so bgAS is never null after Start.
        if (bgAS == null)
        {
            bgAS = gameObject.AddComponent<AudioSource>();
        }
    }

    /// <summary>
    /// Reads settings.isBG on every call. Call it again after the setting changes.
    /// </summary>
    public void SetBgMusic()
    {
        if (StaticConstVariable.settings.isBG)
        {
            bgAS.Play();
        }
        else
        {
            bgAS.Stop();
        }
    }


    /// <summary>
    /// Returns early when effects are muted. Otherwise the sound plays at full volume and the
    /// object is recycled after 3 seconds.
    /// </summary>
    public void PlayButtonClickAudio()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>().PlayAudio(ModuleManager.Instance.resManager.LoadMusic(buttonClickAudio));
    }

    //播放音效
    public void PlayError()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>().PlayAudio(ModuleManager.Instance.resManager.LoadMusic(errorAudio));

    }

    //number_placed
    public void PlayRight()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>().PlayAudio(ModuleManager.Instance.resManager.LoadMusic(number_placed));
    }
    public void Play_cell_erased()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>().PlayAudio(ModuleManager.Instance.resManager.LoadMusic(cell_erased));
    }

    public void Play_hint_placed()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>().PlayAudio(ModuleManager.Instance.resManager.LoadMusic(hint_placed));
    }


    public void Play_puzzle_complete()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        // Uses the timed overload: recycled after 1 s, at the default volume of 0.1.
        ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>().PlayAudio(ModuleManager.Instance.resManager.LoadMusic(puzzle_complete),1);
    }

    public void Play_coin_increaing()
    {
        if (!StaticConstVariable.settings.isSound)
        {
            return;
        }
        ModuleManager.Instance.poolManager.CreateObject(audioEffectKey, audioEffectPre, audioContainer).GetComponent<AudioEffect>().PlayAudio(ModuleManager.Instance.resManager.LoadMusic(coin_increaing));
    }
}
