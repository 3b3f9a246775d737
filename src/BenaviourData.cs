using System;

/// <summary>
/// Table row for AI behaviour at one level.
/// </summary>
[System.Serializable]
public class AIBehaviour
{
    /// <summary>
    /// 难度
    /// </summary>
    public int Level;

    /// <summary>
    /// 攻击指数
    /// </summary>
    public int Attack;

    /// <summary>
    /// 移动时间
    /// </summary>
    public int MoveChangeTime;
}

/// <summary>
/// Table row for AI action timing; each min and max pair bounds a time range.
/// </summary>
[System.Serializable]
public class AIAction
{
    /// <summary>
    /// 等级
    /// </summary>
    public int Level;

    /// <summary>
    /// 待机最小时间
    /// </summary>
    public float IdleMinTime;

    /// <summary>
    /// 待机最大时间
    /// </summary>
    public float IdleMaxTime;

    /// <summary>
    /// 攻击最小时间
    /// </summary>
    public float AttackMinTime;

    /// <summary>
    /// 攻击最大时间
    /// </summary>
    public float AttackMaxTime;

    /// <summary>
    /// 攻击朝向
    /// </summary>
    public float AttackToward;
}
