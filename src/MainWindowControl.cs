/// <summary>
/// 主界面 控制器
/// </summary>
public class MainWindowControl : ControlBase
{
	private MainWindow mainWindow;

	public override string GetControlName()
	{
		return typeof(MainWindowControl).ToString();
	}

	/// <summary>
	/// Shows the main window and asks the wheel whether a free draw is waiting (stateOpen 2 hands
	/// the answer to MainWindow.GetHasFree).
	/// </summary>
	public override void OpenWindow()
	{
		base.OpenWindow();
		mainWindow = GameManager.GetInstance().NGUIManager.OpenWindow<MainWindow>("MainWindow");

		WheelWindowControl wheelControl = GameManager.GetInstance().UIControlManager.GetControl<WheelWindowControl>() as WheelWindowControl;
		wheelControl.stateOpen = 2;
		wheelControl.RequestGetLotteryInfo();
	}

	public override void CloseWindow()
	{
		base.CloseWindow();
		if (mainWindow != null)
		{
			mainWindow.HideWindow(true);
		}
	}
}
