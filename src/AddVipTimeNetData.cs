/// <summary>
/// Reply of using or buying a VIP card or challenge book: the player's VIP state afterwards.
/// </summary>
public class AddVipTimeNetData
{
	public int result;
	public int vip_etime;
	public int vip_level;
	public int vip_exp;
	public int vip_upexp;
}
