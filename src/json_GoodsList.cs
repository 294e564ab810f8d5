/// <summary>
/// One recharge goods entry: goods id ("10000" is the month card), name, price and two description lines.
/// </summary>
public class json_GoodsList
{
	public string id;
	public string name;
	public string desc1;
	public string desc2;
	public int amount;
}
