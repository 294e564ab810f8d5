using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem mine level-clear window: one reward slot per clear reward, filled by its content.
/// </summary>
public class JewelMinePassLevelWindow : NGUI_windowBase
{
	public List<RewardToolInfo> awardtoolList;
	public JewelMinePassLevelRewardContent content;

	public void InitPassLevelWindow(List<RewardToolInfo> rewards)
	{
		awardtoolList = rewards;
		content.buttonsPerPage = rewards.Count;
		content.InitContent();
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		if (gameObjName == "ConfirmButton")
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			HideWindow(true);
		}
	}
}
