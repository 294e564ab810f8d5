using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tip of a ranked plant's talents, shown while the talent button is held: one line per talent,
/// the unused lines hidden.
/// </summary>
public class PlantRankTalentTips : pvz_monobase
{
	public UILabel[] TalentLabels;
	/// <summary>
	/// The talents' names by id - 1.
	/// </summary>
	public string[] TalentNames;

	public void InitPlantRankTalentTips(List<RankOrgansimTalent> talents)
	{
		for (int i = 0; i < TalentLabels.Length; i++)
		{
			bool used = talents != null && i < talents.Count;
			TalentLabels[i].gameObject.SetActive(used);
			if (used)
			{
				TalentLabels[i].text = TalentNames[talents[i].id - 1] + " lv." + talents[i].level;
			}
		}
	}
}
