/// <summary>
/// Territory battle reply.
/// </summary>
public class BattleFightReportInTerritory
{
	public BattleFightReport fight;
}
