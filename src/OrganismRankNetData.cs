using System.Collections.Generic;

/// <summary>
/// One page of the plant fighting-power ranking.
/// </summary>
public class OrganismRankNetData
{
	public List<RankOrgansimData> orgs;
}
