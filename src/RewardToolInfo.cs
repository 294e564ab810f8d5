/// <summary>
/// One reward entry: a tool id and how many of it.
/// </summary>
public class RewardToolInfo
{
	public int id;
	public int amount;

	public RewardToolInfo()
	{
	}

	public RewardToolInfo(int id, int amount)
	{
		this.id = id;
		this.amount = amount;
	}
}
