/*
 * Central access point to every manager singleton. Each property forwards to its type's Instance.
 * Init reads every property once and stores the result in a list, which creates each singleton in
 * the listed order. GameManager calls Init from Awake, before anything else asks for a manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModuleManager : MonoSingleton<ModuleManager>
{
    /// <summary>
    /// 初始化所有管理类
    /// </summary>
    public void Init()
    {
        Objects.Add(timeManager);
        Objects.Add(resManager);
        Objects.Add(jsonManager);
        Objects.Add(iOManager);
        Objects.Add(animationManager);
        Objects.Add(windowManager);
        Objects.Add(poolManager);

        Objects.Add(gameDataEvent);
        Objects.Add(gameDataMgr);
        Objects.Add(settingsManager);
        Objects.Add(effectManager);
        Objects.Add(playerLevelManager);
        Objects.Add(audioManger);
        Objects.Add(signRewardManager);
        Objects.Add(monoMgr);
        Objects.Add(localizationManager);

        Objects.Add(selectLevelDataManager);
        Objects.Add(avatarManager);
        Objects.Add(rewardCoinManager);

        // Creating EventManager here starts its 3-second queue coroutine in its Awake.
        Objects.Add(eventManager);

        Objects.Add(adEvent);
        Objects.Add(baseAdv);
        Objects.Add(netWorkMamager);
        Objects.Add(advManager);
        Objects.Add(unity2AndroidManager);
        Objects.Add(interstialTimerMgr);
        Objects.Add(splashTimerMgr);
        Objects.Add(uploadEventManager);
    }



    /// <summary>
    /// Only filled by Init. It holds references to the managers and is not read in this class.
    /// </summary>
    private List<object> Objects = new List<object>();

    #region 获取管理类方法
    public WindowManager windowManager { get { return WindowManager.Instance; } }

    public TimeManager timeManager { get { return TimeManager.Instance; } }

    public ResManager resManager { get { return ResManager.Instance; } }

    public JsonManager jsonManager { get { return JsonManager.Instance; } }

    public IOManager iOManager { get { return IOManager.Instance; } }

    public WindowAnimationMgr animationManager { get { return WindowAnimationMgr.Instance; } }

    public  PoolManager poolManager { get { return PoolManager.Instance; } }

    public GameDataEvent gameDataEvent { get { return GameDataEvent.Instance; } }

    public GameDataMgr gameDataMgr { get { return  GameDataMgr.Instance;  } }

    public SettingsManager settingsManager { get { return SettingsManager.Instance; } }

    public EffectManager effectManager { get { return  EffectManager.Instance; } }

    public PlayerLevelManager playerLevelManager { get { return PlayerLevelManager.Instance; } }

    public AudioManger audioManger { get { return AudioManger.Instance; } }

    public SignRewardManager signRewardManager { get { return  SignRewardManager.Instance; } }

    public SelectLevelDataManager selectLevelDataManager { get { return SelectLevelDataManager.Instance; } }

    public EventManager eventManager { get { return EventManager.Instance; } }
    public MonoMgr monoMgr { get { return MonoMgr.Instance; } }
    public LocalizationManager localizationManager { get { return LocalizationManager.Instance; } }

    public AvatarManager avatarManager { get { return AvatarManager.Instance; } }
    public RewardCoinManager rewardCoinManager { get { return RewardCoinManager.Instance; } }


    public AdEvent adEvent{ get { return AdEvent.Instance; } }
    /// <summary>
    /// The BaseAdv used by the game is whatever ToponAdv.Instance returns. Choosing a different ad
    /// implementation means changing this getter.
    /// </summary>
    public BaseAdv baseAdv{ get { return ToponAdv.Instance; } }
    public NetWorkMamager netWorkMamager { get { return NetWorkMamager.Instance; } }
    public AdvManager advManager { get { return AdvManager.Instance; } }
    public Unity2AndroidManager unity2AndroidManager { get { return Unity2AndroidManager.Instance; } }

    public InterstialTimerMgr interstialTimerMgr { get { return InterstialTimerMgr.Instance; } }
    public SplashTimerMgr splashTimerMgr { get { return SplashTimerMgr.Instance; } }

    public UploadEventManager uploadEventManager { get { return UploadEventManager.Instance; } }

    #endregion
}
