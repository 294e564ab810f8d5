using UnityEngine;

/// <summary>
/// 主界面: one button for each feature the main screen starts.
/// </summary>
public class MainWindow : NGUI_windowBase
{
	/// <summary>
	/// Shown on the wheel button while a free draw is waiting.
	/// </summary>
	public GameObject FreeDrawMark;

	/// <summary>
	/// Shown on the task button while a task is new or finished.
	/// </summary>
	public GameObject TaskMark;

	/// <summary>
	/// The mark follows every task list; the first one is fetched as the main window opens.
	/// </summary>
	void Awake()
	{
		GameManager.GetInstance().TaskManager.RegisterEvent(TaskEventEnum.TaskListChange, ShowTaskMark);
		GameManager.GetInstance().TaskManager.GetTaskList();
	}

	public void ShowTaskMark(bool isExistNewTask)
	{
		TaskMark.SetActive(isExistNewTask);
	}

	/// <summary>
	/// 大转盘是否有免费抽奖
	/// </summary>
	public void GetHasFree(WheelDataClass.DialInfoInfo info)
	{
		FreeDrawMark.SetActive(info.has_free == 1);
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		UIControlManager controls = GameManager.GetInstance().UIControlManager;
		switch (gameObjName)
		{
			case "WheelButton":
				addSoundForBtn();
				WheelWindowControl wheelControl = controls.GetControl<WheelWindowControl>() as WheelWindowControl;
				wheelControl.stateOpen = 1;
				wheelControl.OpenWindow();
				break;
			case "RankButton":
				addSoundForBtn();
				GameManager.GetInstance().OrganismManager.GetOrgFightRank(1, delegate(object obj)
				{
					PlantRankWindowControl rankControl = controls.GetControl<PlantRankWindowControl>() as PlantRankWindowControl;
					rankControl.OpenRankWindow(obj as OrganismRankNetData);
				}, null);
				break;
			case "JewelMineButton":
				addSoundForBtn();
				controls.GetControl<JewelMineControl>().OpenWindow();
				break;
			case "GrowUpStoreButton":
				addSoundForBtn();
				controls.GetControl<GrowUpStoreWindowControl>().OpenWindow();
				break;
			case "WareHouseButton":
				addSoundForBtn();
				controls.GetControl<WareHouseWinContol>().OpenWindow();
				break;
			case "TaskButton":
				addSoundForBtn();
				controls.GetControl<TaskWindowControl>().OpenWindow();
				break;
			case "TerritoryButton":
				addSoundForBtn();
				controls.GetControl<TerritoryControl>().OpenWindow();
				break;
		}
	}

	private void addSoundForBtn()
	{
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
	}
}
