/// <summary>
/// A message passed between windows over WindowEventManager.
/// </summary>
public class NGUIMessage
{
	public string SourceWindowName = string.Empty;
	public net_state windowMessageType;
	public string ExtralMessage;
}
