using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tip listing the gem mine's level-clear rewards.
/// </summary>
public class JewelMinePassLevelRewardTipsWindow : NGUI_windowBase
{
	public void initPanel(Transform anchor, List<RewardToolInfo> rewards)
	{
		throw new NotImplementedException();
	}
}
