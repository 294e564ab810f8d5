/// <summary>
/// 任务：名称和总进度来自任务配置，状态和进度由服务器的任务列表写入。
/// </summary>
public class TaskInfo
{
	//任务id
	public int task_id;
	//任务类型：1 成长任务，2 每日任务，3 活动任务
	public int task_type;
	//任务名称（任务窗口显示）
	public string task_name;
	//任务状态，"0" 为新任务（未接受）
	public string task_status = "0";
	//当前进度
	public string task_prog = "0";
	//总进度，和 task_prog 按文本比较
	public string task_allprog;

	public TaskInfo()
	{
	}

	public TaskInfo(int taskId, int taskType, string taskName, string taskAllProg)
	{
		this.task_id = taskId;
		this.task_type = taskType;
		this.task_name = taskName;
		this.task_allprog = taskAllProg;
	}
}
