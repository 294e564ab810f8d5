/// <summary>
/// The event handed to ActionListener.action.
/// </summary>
public class ActionEvent
{
}
