using System.Collections.Generic;

/// <summary>
/// Reply of reward/Lottery after a battle: the tools won.
/// </summary>
public class BattleRewardData
{
	public List<RewardToolInfo> tools;
}
