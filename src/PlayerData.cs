namespace DataCenter
{
	/// <summary>
	/// Player record of the data centre; the files alias it, the live record is PlayerDataClass.PlayerInfo.
	/// </summary>
	public class PlayerData
	{
	}
}
