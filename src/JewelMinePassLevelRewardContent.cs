/*
 * Fills one reward button of the jewel mine pass-level window. The child at buttonIndex of the
 * given page gets the icon, tool name and "x" count of the reward at index in the owning window's
 * awardtoolList.
 */
using System.Collections.Generic;
using UnityEngine;

public class JewelMinePassLevelRewardContent : NGUI_contentBase1 
{
	public override void initAllButton(GameObject each)
	{
		base.initAllButton(each);
	}

	/// <summary>
	/// Create reward button.
	/// </summary>
	/// <description>
	/// Page: which one page buttons you want to create.
	/// buttonIndex: the type index.
	/// </description>
	public override void CreateButton(int index, GameObject page, int buttonIndex)
	{
		base.CreateButton(index,page,buttonIndex);
		GameObject button = page.transform.GetChild(buttonIndex).gameObject;
		if(button != null)
		{
			UITexture Icon = button.GetComponentInChildren<UITexture>();
			if (Icon != null)
			{
				if (fatherWindow != null)
				{
					// fatherWindow must be a JewelMinePassLevelWindow; otherwise the cast yields
					// null and reading awardtoolList throws. An index at or past the end of the
					// list leaves the button unchanged.
					List<RewardToolInfo> passLevelRewardInfo = (fatherWindow as JewelMinePassLevelWindow).awardtoolList;
					if (passLevelRewardInfo != null && passLevelRewardInfo.Count > index)
					{
						RewardToolInfo rewardInfo = passLevelRewardInfo[index];
						Icon.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(rewardInfo.id);

						UILabel boxName = UnityUtilty.GetNGUIPart<UILabel>(button.transform, "Label");
						if (boxName != null)
						{
							ToolInfo toolInfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(rewardInfo.id);
							if (toolInfo != null)
							{
								boxName.text = toolInfo.ToolName;
							}
						}

						// Labels are looked up by the child names "Label" and "Num", and a missing
						// label is skipped.
						UILabel boxNum = UnityUtilty.GetNGUIPart<UILabel>(button.transform, "Num");
						if (boxNum != null)
						{
							boxNum.text = "x" + rewardInfo.amount;
						}
					}
				}
			}else
			{
				Debug.LogError(button.name + " has no texture");
			}
		}else
		{
			Debug.LogError(page.name + " has no child index:" + buttonIndex);
		}
	}
}
