/// <summary>
/// Task categories valued 0 to 2; GrouthTask is 0, the default.
/// </summary>
public enum TaskType
{
    GrouthTask = 0,
    DailyTask = 1,
    ActiveTask = 2,
}
