using System.Collections.Generic;

/// <summary>
/// The battle plants' state after a battle.
/// </summary>
public class OrganismInfoListNetData
{
	public List<WareHouseOrgInfo> orgs;
}
