/// <summary>
/// The data handed to TransmitHandler.transmit.
/// </summary>
public class ByteBuffer
{
}
