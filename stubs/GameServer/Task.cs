// Plain stand-in of the game's server, for running the client here; not a rebuild of it.
// Tasks, computed from State["tasks"]: a list of {task_id, type, status (0 new, 1 accepted, 2 rewarded), prog, allprog,
// reward: {player field: amount}}. A task is accepted once, its progress grows with the player's deeds, and its
// reward is given once when the progress is full.
using System.Collections.Generic;
using LitJson;

public partial class GameServer
{
	/// <summary>
	/// TaskInfoNetData: the tasks not yet rewarded, with their status and progress.
	/// </summary>
	[Route ("/pvz/index.php/task/TaskList")]
	private JsonData TaskList (Dictionary<string, string> form)
	{
		JsonData list = NewList ();
		foreach (JsonData task in State["tasks"])
		{
			if (ToInt (task["status"]) < 2)
			{
				JsonData row = NewObject ();
				row["task_id"] = ToInt (task["task_id"]);
				row["task_status"] = ToInt (task["status"]);
				row["task_prog"] = ToInt (task["prog"]);
				list.Add (row);
			}
		}
		JsonData reply = NewObject ();
		reply["task_list"] = list;
		return reply;
	}

	/// <summary>
	/// Accepts a new task (request 202).
	/// </summary>
	[Route ("/pvz/index.php/task/TaskNewToIng")]
	private JsonData TaskNewToIng (Dictionary<string, string> form)
	{
		JsonData task = FindTask (FormInt (form, "task_id"));
		if (task == null || ToInt (task["status"]) != 0)
		{
			return Error ("This task cannot be accepted");
		}
		task["status"] = 1;
		JsonData reply = NewObject ();
		reply["task_id"] = ToInt (task["task_id"]);
		return reply;
	}

	/// <summary>
	/// Gives an accepted, finished task's reward once (request 201); the reply carries what was added.
	/// </summary>
	[Route ("/pvz/index.php/task/TaskAward")]
	private JsonData TaskAward (Dictionary<string, string> form)
	{
		JsonData task = FindTask (FormInt (form, "task_id"));
		if (task == null || ToInt (task["status"]) != 1 || ToInt (task["prog"]) < ToInt (task["allprog"]))
		{
			return Error ("This task has no reward to claim");
		}
		task["status"] = 2;
		JsonData reply = NewObject ();
		reply["task_id"] = ToInt (task["task_id"]);
		foreach (string field in task["reward"].Keys)
		{
			AddPlayerInt (field, ToInt (task["reward"][field]));
			reply[field] = ToInt (task["reward"][field]);
		}
		return reply;
	}

	/// <summary>
	/// One step of progress for an accepted task that is not yet full.
	/// </summary>
	public void AdvanceTask (int taskId)
	{
		JsonData task = FindTask (taskId);
		if (task != null && ToInt (task["status"]) == 1 && ToInt (task["prog"]) < ToInt (task["allprog"]))
		{
			task["prog"] = ToInt (task["prog"]) + 1;
		}
	}

	private JsonData FindTask (int taskId)
	{
		foreach (JsonData task in State["tasks"])
		{
			if (ToInt (task["task_id"]) == taskId)
			{
				return task;
			}
		}
		return null;
	}
}
