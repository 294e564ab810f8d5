/// <summary>
/// A plant on one side of a battle report.
/// </summary>
public class BattleSideOrgInfo
{
	public int id;
}
