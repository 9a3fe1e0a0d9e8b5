/// <summary>
/// 渠道SDK
/// </summary>
public enum LoginPlatform
{
    /// <summary>
    /// None is the default value, not a social channel.
    /// </summary>
    None,
    WeChat,
    FaceBook,
}
