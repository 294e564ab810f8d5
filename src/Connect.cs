/// <summary>
/// The connection handed to TransmitHandler.transmit.
/// </summary>
public class Connect
{
}
