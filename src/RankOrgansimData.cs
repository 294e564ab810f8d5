using System.Collections.Generic;

/// <summary>
/// One ranked plant with its owner, stats, skills and talents.
/// </summary>
public class RankOrgansimData
{
	public int rank;
	public int prototype_id;
	public int quality_id;
	public int grade;
	public int soul;
	public int fighting;
	public string nickname;
	public List<RankOrgansimSkill> skills;
	public List<RankOrgansimTalent> tals;
}
