/// <summary>
/// A skill of a ranked plant, by skill table id.
/// </summary>
public class RankOrgansimSkill
{
	public int id;
}
