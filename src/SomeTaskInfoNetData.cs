/// <summary>
/// One task's state on the server.
/// </summary>
public class SomeTaskInfoNetData
{
	public int task_id;
	public int task_status;
	public int task_prog;
}
