/// <summary>
/// State of a growth-shop entry: 0 hidden, 1 ready to buy, 2 bought.
/// </summary>
public enum GrowUpStoreState
{
	Hide = 0,
	Ready = 1,
	Bought = 2,
}
