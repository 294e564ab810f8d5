
/// <summary>
/// The gem guide window.
/// </summary>
public class GemGuideWindow : NGUI_windowBase
{
}
