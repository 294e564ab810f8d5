/// <summary>
/// Channel values with all as 0, so an unset ShowChannel equals all.
/// </summary>
public enum ShowChannel
{
    all = 0,
    world = 1,
    personal = 2,
}
