/// <summary>
/// A plant or monster on one side of a battle report, as it enters the battle. A plant has its
/// prototype id (pid) and takes its name from the plant table; a monster (pid 0) has its name.
/// </summary>
public class BattleSideOrgInfo
{
	public int id;
	public int pid;
	public string name;
	public int grade;
	public int qualityId;
	public string hp;
	public string hpMax;
}
