using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tip of a ranked plant's talents.
/// </summary>
public class PlantRankTalentTips : pvz_monobase
{
	public void InitPlantRankTalentTips(List<RankOrgansimTalent> talents)
	{
		throw new NotImplementedException();
	}
}
