/// <summary>
/// Enums for a GUI element's lifecycle state and its animation style.
/// </summary>
public enum GUI_state
{
    NeverStart,
    Onstart,
    normal,
    Avticeing,
    Avticed,
    OnOver,
    Disable
}
public enum GUI_anim_class
{
    None,
    AlphaInOut,
    LineDownBack,
    ScaleOutBack,
    OutBounce
}
