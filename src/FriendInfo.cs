/// <summary>
/// A friend's summary shown in the title bar in place of the player's.
/// </summary>
public class FriendInfo
{
	public int head_id;
	public int level;
	public int vip_level;
	public long vip_end_time;
	public string name;
}
