/// <summary>
/// Implicit values map line, vertical and parabolic to 0, 1 and 2.
/// </summary>
public enum bullet_type
{
    /// <summary>
    /// 直射，弹道为直线。
    /// </summary>
    line,
    /// <summary>
    /// 垂射，只能攻击地面，弹道为直线。
    /// </summary>
    vertical,
    /// <summary>
    /// 曲射，弹道为弹物线。
    /// </summary>
    parabolic
}
