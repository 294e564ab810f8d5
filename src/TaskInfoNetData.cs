using System.Collections.Generic;

/// <summary>
/// Reply of task/TaskList.
/// </summary>
public class TaskInfoNetData
{
	public List<SomeTaskInfoNetData> task_list;
}
