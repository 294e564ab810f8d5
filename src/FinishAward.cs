using System.Collections.Generic;

/// <summary>
/// One world-dungeon reward row: its scene, the completion points or medals it needs, and its tools.
/// </summary>
public class FinishAward
{
	public int senceid;
	public int extent;
	public List<RewardToolInfo> tools;
}
