/// <summary>
/// Only free is set to 0 explicitly; the rest follow as 1 to 7, with ok last.
/// </summary>
public enum net_state
{
    free = 0,
    beginFirstNode,
    loading,
    loadingOver,
    beginLastNode,
    AllOver,

    hasError,
    ok
}
