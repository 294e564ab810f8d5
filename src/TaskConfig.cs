using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 任务配置：Resources/Config/Task.xml（成长和每日任务），活动任务为 Resources/Config/ActiveTask.xml；
/// 每个 &lt;Task&gt; 一行。Each id keeps one TaskInfo, which the task manager fills with the server's progress.
/// </summary>
public class TaskConfig
{
	private Dictionary<int, TaskInfo> taskInfoDict = new Dictionary<int, TaskInfo>();

	//装载普通任务配置
	public void LoadConfig()
	{
		LoadConfig(TaskType.GrouthTask);
	}

	/// <summary>
	/// Loads the event task table for TaskType.ActiveTask and the normal table for the other types;
	/// calling it again reloads.
	/// </summary>
	public void LoadConfig(TaskType type)
	{
		taskInfoDict.Clear();
		string path = type == TaskType.ActiveTask ? "Config/ActiveTask" : "Config/Task";
		foreach(XmlElement row in PVZ_XML_manager.GetConfigRows(Resources.Load(path) as TextAsset))
		{
			TaskInfo task = new TaskInfo(PVZ_XML_manager.GetValue_Int(row.GetAttribute("id")),
			                             PVZ_XML_manager.GetValue_Int(row.GetAttribute("type")),
			                             row.GetAttribute("name"),
			                             row.GetAttribute("allprog"));
			taskInfoDict[task.task_id] = task;
		}
	}

	//清理数据
	public void Dispose()
	{
		taskInfoDict.Clear();
	}

	//根据任务id获取任务，同一id每次返回同一个对象，没有则为null
	public TaskInfo GetTaskInfoById(int id)
	{
		TaskInfo task;
		taskInfoDict.TryGetValue(id, out task);
		return task;
	}
}
