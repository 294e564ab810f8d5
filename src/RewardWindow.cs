using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 奖励窗口: lists the tools a player gets; OK runs OnClickOkEvent and closes the window.
/// </summary>
public class RewardWindow : NGUI_windowBase
{
	public UIGrid toolGrid;
	/// <summary>
	/// One row: children ico (UITexture), name and num (UILabel).
	/// </summary>
	public GameObject toolTemplate;
	public UILabel okLabel;

	/// <summary>
	/// Set by the opener after InitRewadWindow, which clears the previous opener's.
	/// </summary>
	public Action OnClickOkEvent;

	private string okText;

	/// <summary>
	/// isAward: the tools are only given once OK is pressed, so OK reads as the claim button.
	/// </summary>
	public void InitRewadWindow(List<RewardToolInfo> rewards, object unused, bool isAward)
	{
		SetWindowCollider();
		OnClickOkEvent = null;
		if (okText == null)
		{
			okText = okLabel.text;
		}
		okLabel.text = isAward ? GameManager.GetInstance().LanguageManager.GetLanguageByName("@dungeonAward006") : okText;

		NGUIManager.ClearUIGrid(toolGrid);
		foreach (RewardToolInfo reward in rewards)
		{
			GameObject row = NGUITools.AddChild(toolGrid.gameObject, toolTemplate);
			row.name = "Reward" + reward.id;
			row.SetActive(true);
			row.transform.FindChild("ico").GetComponent<UITexture>().mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(reward.id);
			ToolInfo tool = GameManager.GetInstance().ToolManager.GetToolInfoByID(reward.id);
			row.transform.FindChild("name").GetComponent<UILabel>().text = tool != null ? tool.ToolName : reward.id.ToString();
			row.transform.FindChild("num").GetComponent<UILabel>().text = "x" + reward.amount;
		}
		toolGrid.repositionNow = true;
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		if (gameObjName == "OkButton")
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			if (OnClickOkEvent != null)
			{
				OnClickOkEvent();
			}
			HideWindow(true);
		}
	}
}
