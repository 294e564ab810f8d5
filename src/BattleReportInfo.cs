using System.Collections.Generic;

/// <summary>
/// One attack step: who attacks and what the targets are left with.
/// </summary>
public class BattleReportInfo
{
	public BattleAssailantInfo assailant;
	public List<DefenderInfoData> defenders;
}
