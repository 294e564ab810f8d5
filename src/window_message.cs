/// <summary>
/// Window delegate plus depth and scale enums, all numbered by position.
/// </summary>
public delegate void window_message(object sender, NGUIMessage Message);

public enum window_depth_type
{
    AlwayOnBack,
    Normal,
    AlwayOnTop,
    CoverTopWin,
    MaskTopWin,
    LoadingBox,
    messageBox
}

/// <summary>
/// neverScale is 0, the default; fillWidthAndHeight is 3.
/// </summary>
public enum window_scale_type
{
    neverScale,
    fillHeight,
    fillWidth,
    fillWidthAndHeight
}
