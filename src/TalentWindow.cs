
/// <summary>
/// The talent window.
/// </summary>
public class TalentWindow : NGUI_windowBase
{
}
