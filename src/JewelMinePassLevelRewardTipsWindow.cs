using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tip listing the gem mine's level-clear rewards, one line per tool.
/// </summary>
public class JewelMinePassLevelRewardTipsWindow : NGUI_windowBase
{
	public UILabel RewardLabel;

	/// <summary>
	/// anchor: the pressed tip object; this panel is its child and shows at beginPosition from it.
	/// </summary>
	public void initPanel(Transform anchor, List<RewardToolInfo> rewards)
	{
		List<string> lines = new List<string>();
		foreach (RewardToolInfo reward in rewards)
		{
			ToolInfo tool = GameManager.GetInstance().ToolManager.GetToolInfoByID(reward.id);
			lines.Add((tool != null ? tool.ToolName : reward.id.ToString()) + " x" + reward.amount);
		}
		RewardLabel.text = string.Join("\n", lines.ToArray());
	}
}
