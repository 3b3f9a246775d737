/*
 * Spawns pooled particle effects by name and returns them to the pool. Each effect is fetched with
 * its name as the pool key and parented under this object's transform. Its particle systems are
 * restarted, and the effect is either scheduled for collection after a delay or left for the
 * caller to collect. CollectAllEffect sweeps every known key back to the pool. CreateEmoji adds a
 * random emoji that follows a target.
 */
using UnityEngine;
using static TimeManager;

public class EffectManager : SingletonMono<EffectManager>
{
    /// <summary>
    /// Each constant serves both as the pool key and as the resource name passed to
    /// resManager.LoadEffect.
    /// </summary>
    public const string DemageEffect = "DemageEffect";
    public const string InvincibleEffect = "InvincibleEffect";
    public const string HitGroundEffect1 = "HitGroundEffect1";
    public const string HitGroundEffect2 = "HitGroundEffect2";
    public const string RunEffect = "speed_lizi";
    /// <summary>
    /// The key differs from the field name; pooled objects are keyed by the string "speed_lizi".
    /// </summary>
    public const string RespawnEffect = "RespawnEffect";
    public const string UpgradeEffect = "UpgradeEffect";
    public const string DecreaseHp_red_Effect = "DecreaseHp_red_Effect";
    public const string DecreaseHp_blue_Effect = "DecreaseHp_blue_Effect";
    public const string HPrecoverblue = "HPrecoverblue";
    public const string HPrecoverred = "HPrecoverred";
    public const string DeathEffect = "DeathEffect";
    public const string SnowEffect = "SnowEffect";
    //Emojis
    public string[] Emojis = new string[] {
        "Emojis/EmojiCool",
        "Emojis/EmojiDrool",
        "Emojis/EmojiHappy",
        "Emojis/EmojiSilly",
        "Emojis/EmojiSmile"};
    public const string EmojiCool = "Emojis/EmojiCool";
    public const string EmojiDrool = "Emojis/EmojiDrool";
    public const string EmojiHappy = "Emojis/EmojiHappy";
    public const string EmojiSilly = "Emojis/EmojiSilly";
    public const string EmojiSmile = "Emojis/EmojiSmile";

    public const string healing_buff = "healing_buff";
    public const string juqi = "juqi1";


    /// <summary>
    /// Parent and pool container for all effects, set in Awake.
    /// </summary>
    private Transform effectContainer;

    public override void Awake()
    {
        base.Awake();
        effectContainer = transform;
        // Effects stay parented here, so the container must survive scene changes.
        DontDestroyOnLoad(this.gameObject);
    }

    //Emojis
    public void CreateEmoji(Transform target,float scale =1f, float delay = 3f)
    {
        string key = Emojis[Random.Range(0, Emojis.Length)];
        GameObject effect = CreateEffectByTime(key, Vector3.zero, Quaternion.identity, Vector3.one, null, delay);
        if (effect.GetComponent<EmojisMoveCtrl>() == null)
        {
            effect.AddComponent<EmojisMoveCtrl>().SetTarget(target, scale, 2f);
        }
        else
        {
            effect.GetComponent<EmojisMoveCtrl>().SetTarget(target, scale, 2f);
        }
    }


    /// <summary>
    /// 创建特效后
    /// </summary>
    /// <param name="position"></param>
    /// <param name="quaternion"></param>
    /// <param name="name"></param>
    /// <param name="scale"></param>
    /// <param name="delayDestroyTime">延迟destroy时间</param>
    /// <returns></returns>
    public GameObject CreateEffectByTime(string name, Vector3 position, Quaternion quaternion, Vector3 scale, Transform parent, float delayDestroyTime = 1)
    {
        // The prefab is loaded on every call and the pool decides whether to reuse or instantiate.
        GameObject effect = ModuleManager.Instance.poolManager.CreateObject(name,ModuleManager.Instance.resManager.LoadEffect(name),null);
        effect.transform.parent = effectContainer;
        effect.transform.position = position;
        effect.transform.rotation = quaternion;
        effect.transform.localScale = scale;
        // Particle systems are replayed explicitly so that a reused pooled object restarts its
        // effect.
        ParticleSystem[] particleSystems = effect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].Play();
        }
        // Seconds are converted to milliseconds and truncated by the int cast. For example, 1.5
        // becomes 1500 ms and the default 1 becomes 1000 ms.
        ModuleManager.Instance.timeManager.AddSchedule(new TaskEvent(()=>
        {
            CollectEffect(effect);
        }), (int)(delayDestroyTime * 1000));
        return effect;
    }

    /// <summary>
    /// 创建特效，调用CollectEffect()函数回收
    /// </summary>
    /// <param name="name"></param>
    /// <param name="position"></param>
    /// <param name="quaternion"></param>
    /// <param name="scale"></param>
    /// <returns></returns>
    public GameObject CreateEffect(string name, Vector3 position, Quaternion quaternion, Vector3 scale)
    {
        GameObject effect = ModuleManager.Instance.poolManager.CreateObject(name, ModuleManager.Instance.resManager.LoadEffect(name), null);
        effect.transform.parent = effectContainer;
        effect.transform.position = position;
        effect.transform.rotation = quaternion;
        effect.transform.localScale = scale;
        ParticleSystem[] particleSystems = effect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].Play();
        }
        return effect;
    }

    public void CollectEffect(GameObject go)
    {
        ModuleManager.Instance.poolManager.CollectObject(go, effectContainer);
    }

    /// <summary>
    /// effectContainer is null before Awake runs or after this object is destroyed; in that case
    /// nothing is collected.
    /// </summary>
    public void CollectAllEffect()
    {
        if (effectContainer == null)
        {
            return;
        }
        // Only these keys and the Emojis array are swept back to the pool.
        ModuleManager.Instance.poolManager.CollectObjectByKey(DemageEffect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(InvincibleEffect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(HitGroundEffect1, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(HitGroundEffect2, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(RespawnEffect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(UpgradeEffect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(RunEffect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(DecreaseHp_red_Effect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(DecreaseHp_blue_Effect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(HPrecoverblue, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(HPrecoverred, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(SnowEffect, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(healing_buff, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(juqi, effectContainer);
        ModuleManager.Instance.poolManager.CollectObjectByKey(DeathEffect, effectContainer);
        for (int i = 0; i < Emojis.Length; i++)
        {
            ModuleManager.Instance.poolManager.CollectObjectByKey(Emojis[i], effectContainer);
        }
    }




}
