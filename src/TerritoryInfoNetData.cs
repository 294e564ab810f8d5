using System.Collections.Generic;

/// <summary>
/// Reply of territory/GetInfo: one land, its owner, the raids left, the income waiting in its money
/// bag, the plants occupying it and its messages ("time|text &lt;id@name&gt;").
/// </summary>
public class TerritoryInfoNetData
{
	public int owner_id;
	public FriendInfo owner;
	public int times;
	public int income;
	public List<OccupyTerritoryOrganismInfo> plants;
	public List<string> messages;
}
