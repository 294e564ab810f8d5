
/// <summary>
/// The world dungeon window.
/// </summary>
public class FuBenWorldWindow : NGUI_windowBase
{
}
