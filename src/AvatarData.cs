using System.Collections.Generic;

/// <summary>
/// 拥有的头像数据
/// </summary>
public class AvatarData
{
    /// <summary>
    /// 已拥有的头像
    /// </summary>
    public List<string> hasAvatars = null;

    /// <summary>
    /// 选择中的头像
    /// </summary>
    public string selectAvatar;

    /// <summary>
    /// A fresh save always owns one avatar and has it selected.
    /// </summary>
    public AvatarData()
    {
        hasAvatars = new List<string> { "双子" };
        selectAvatar = "双子";
    }
}
