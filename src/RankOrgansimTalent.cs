/// <summary>
/// A talent of a ranked plant: id 1-5 (hp, dodge, attack, precision, speed) and its level.
/// </summary>
public class RankOrgansimTalent
{
	public int id;
	public int level;
}
