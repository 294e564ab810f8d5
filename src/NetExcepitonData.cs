/// <summary>
/// Base of the server reply classes; the server's error is read from the reply by
/// NetWorkManager.CheckNetDataException.
/// </summary>
public class NetExcepitonData
{
	public NetExcepitonData()
	{
	}
}
