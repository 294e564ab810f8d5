using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务窗口: the growth, daily and event tasks of TaskManager, one row each with the name,
/// "prog / allprog" and the status; a new task offers AcceptButton, a finished one AwardButton.
/// </summary>
public class TaskWindow : NGUI_windowBase
{
	public UIGrid growthGrid;
	public UIGrid dailyGrid;
	public UIGrid eventGrid;
	/// <summary>
	/// One row: NameLabel, ProgLabel, StatusLabel (UILabel), AcceptButton, AwardButton.
	/// </summary>
	public GameObject taskTemplate;

	public void InitTaskWindow()
	{
		TaskManager taskManager = GameManager.GetInstance().TaskManager;
		ShowTasks(growthGrid, taskManager.GrouthTaskList);
		ShowTasks(dailyGrid, taskManager.DailyTaskList);
		ShowTasks(eventGrid, taskManager.ActiveTaskList);
	}

	private void ShowTasks(UIGrid grid, Dictionary<int, TaskInfo> tasks)
	{
		NGUIManager.ClearUIGrid(grid);
		foreach (TaskInfo task in tasks.Values)
		{
			GameObject row = NGUITools.AddChild(grid.gameObject, taskTemplate);
			row.name = "Task" + task.task_id;
			row.SetActive(true);
			bool isNew = task.task_status == "0";
			bool isFinished = !isNew && task.task_prog == task.task_allprog;
			row.transform.FindChild("NameLabel").GetComponent<UILabel>().text = task.task_name;
			row.transform.FindChild("ProgLabel").GetComponent<UILabel>().text = task.task_prog + " / " + task.task_allprog;
			row.transform.FindChild("StatusLabel").GetComponent<UILabel>().text =
				GameManager.GetInstance().LanguageManager.GetLanguageByName(isNew ? "@taskStatus001" : isFinished ? "@taskStatus003" : "@taskStatus002");

			GameObject accept = row.transform.FindChild("AcceptButton").gameObject;
			accept.SetActive(isNew);
			UIEventListener.Get(accept).onClick = go => AcceptTask(task);
			GameObject award = row.transform.FindChild("AwardButton").gameObject;
			award.SetActive(isFinished);
			UIEventListener.Get(award).onClick = go => GetTaskAward(task);
		}
		grid.repositionNow = true;
	}

	/// <summary>
	/// After the server accepts, the window is drawn again from the list that TaskManager fetches next.
	/// </summary>
	private void AcceptTask(TaskInfo task)
	{
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
		TaskManager taskManager = GameManager.GetInstance().TaskManager;
		taskManager.UpdateTaskStatus(task, null, obj => taskManager.RegistTaskListChangeList(list => InitTaskWindow()));
	}

	/// <summary>
	/// TaskManager calls back once the list has been fetched again after the reward.
	/// </summary>
	private void GetTaskAward(TaskInfo task)
	{
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
		GameManager.GetInstance().TaskManager.GetTaskAward(task, null, obj => InitTaskWindow());
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		if (gameObjName == "CloseButton")
		{
			GameManager.GetInstance().UIControlManager.GetControl<TaskWindowControl>().CloseWindow();
		}
	}
}
