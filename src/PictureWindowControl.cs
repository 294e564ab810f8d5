/// <summary>
/// The main screen under its picture-menu name; it reopens the main window through
/// MainWindowControl.
/// </summary>
public class PictureWindowControl : ControlBase
{
	public override string GetControlName()
	{
		return typeof(PictureWindowControl).ToString();
	}

	public void OpenMainWindow()
	{
		GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>().OpenWindow();
	}
}
