using UnityEngine;

/// <summary>
/// Control of the task window: opens it once the server's task list has arrived, and adds a claimed
/// task's reward to the player.
/// </summary>
public class TaskWindowControl : ControlBase
{
	private TaskWindow taskWindow;

	public override string GetControlName()
	{
		return typeof(TaskWindowControl).ToString();
	}

	/// <summary>
	/// Fetches the task list; TaskManager calls ProofOpenWindow when it has sorted the reply.
	/// </summary>
	public override void OpenWindow()
	{
		base.OpenWindow();
		TaskManager taskManager = GameManager.GetInstance().TaskManager;
		// Registered once, however often the button is pressed before the reply.
		taskManager.UnRegistEvent(TaskEventEnum.OpenTaskWindow, ProofOpenWindow);
		taskManager.RegisterEvent(TaskEventEnum.OpenTaskWindow, ProofOpenWindow);
		taskManager.GetTaskList();
	}

	public override void CloseWindow()
	{
		base.CloseWindow();
		if (taskWindow != null)
		{
			taskWindow.HideWindow(true);
		}
	}

	public void ProofOpenWindow(bool isOpen)
	{
		if (isOpen)
		{
			taskWindow = GameManager.GetInstance().NGUIManager.OpenWindow<TaskWindow>("TaskWindow");
			taskWindow.InitTaskWindow();
		}
	}

	/// <summary>
	/// The reward reply (201) names the player fields it raised and by how much.
	/// </summary>
	protected override void EventNetMessage(NetRequestNode netNode, net_state state)
	{
		base.EventNetMessage(netNode, state);
		if (netNode.ID == 201 && netNode.JsonData != null)
		{
			PlayerDataClass.PlayerInfo playerInfo = GameManager.GetInstance().PlayerManager.playerInfo;
			if (netNode.JsonData.ContainsKey("gold_count"))
			{
				playerInfo.gold_count += (int)netNode.JsonData["gold_count"].Number;
			}
			if (netNode.JsonData.ContainsKey("RMB_count"))
			{
				playerInfo.RMB_count += (int)netNode.JsonData["RMB_count"].Number;
			}
			if (netNode.JsonData.ContainsKey("honour"))
			{
				playerInfo.honour += (int)netNode.JsonData["honour"].Number;
			}
		}
	}
}
