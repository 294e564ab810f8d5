/// <summary>
/// Connection exposing a replaceable TransmitHandler that can be closed.
/// </summary>
public interface ConnectService
{
    TransmitHandler getTransmitHandler();
    void setTransmitHandler(TransmitHandler handler);
    void close();
}
