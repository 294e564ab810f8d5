namespace DataCenter
{
	/// <summary>
	/// Player record of the data centre; two windows import it as PlayerData, the live record is
	/// PlayerDataClass.PlayerInfo.
	/// </summary>
	public class PlayerData
	{
	}
}
