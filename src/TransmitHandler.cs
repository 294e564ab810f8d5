/// <summary>
/// Implementers get a Connect together with a ByteBuffer of data per call.
/// </summary>
public interface TransmitHandler
{
	void transmit( Connect connect, ByteBuffer data); 
}
