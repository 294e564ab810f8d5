using UnityEngine;

/// <summary>
/// Tip of a ranked plant's soul level, shown while the soul button is held.
/// </summary>
public class PlantRankSoulTips : pvz_monobase
{
	public UILabel SoulLevelLabel;
	private int soulLevel;

	public void InitPanel(int soulLevel)
	{
		this.soulLevel = soulLevel;
	}

	public void InitPlantRankSoulTips()
	{
		SoulLevelLabel.text = soulLevel == 0 ? GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS245") : "lv." + soulLevel;
	}
}
