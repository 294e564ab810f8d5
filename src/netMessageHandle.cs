/// <summary>
/// Delegate taking a NetRequestNode and a net_state; it returns nothing.
/// </summary>
public delegate void netMessageHandle(NetRequestNode netNode, net_state state);
