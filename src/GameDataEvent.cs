using UnityEngine;
/// <summary>
/// 管理游戏数据事件分发
/// </summary>
public class GameDataEvent : EventBase<GameDataEvent, string, EventId>
{
}
