
/// <summary>
/// The warehouse window.
/// </summary>
public class WareHouseWindow : NGUI_windowBase
{
}
