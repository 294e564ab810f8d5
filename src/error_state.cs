/// <summary>
/// Two handling modes: returnOnly is 0 and the default, netWorkRetry 1.
/// </summary>
public enum error_state
{
    returnOnly,
    netWorkRetry,
}
