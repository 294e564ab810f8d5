using System.Collections.Generic;

/// <summary>
/// A battle report: both sides' plants, the attack steps in order and whether the player won.
/// </summary>
public class BattleFightReport
{
	public List<BattleSideOrgInfo> assailants;
	public List<BattleSideOrgInfo> defenders;
	public List<BattleReportInfo> proceses;
	public int is_winning;
}
