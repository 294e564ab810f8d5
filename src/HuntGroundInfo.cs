using System.Collections.Generic;

/// <summary>
/// A hunting ground as the server sends it: its name and the monsters fought there.
/// </summary>
public class HuntGroundInfo
{
	public string name;
	public List<MonsterInfo> monsters;
}
