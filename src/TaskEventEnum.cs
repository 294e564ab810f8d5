/// <summary>
/// Explicit event codes: TaskListChange is 0, OpenTaskWindow is 1, so zero means TaskListChange.
/// </summary>
public enum TaskEventEnum
{
    TaskListChange = 0,
    OpenTaskWindow = 1,
}
