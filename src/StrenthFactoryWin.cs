
/// <summary>
/// The strengthen factory window.
/// </summary>
public class StrenthFactoryWin : NGUI_windowBase
{
}
