/// <summary>
/// Delegate type for handlers that take one NGUIMessage and return nothing.
/// </summary>
public delegate void UIEventMessageHandle(NGUIMessage messge);
