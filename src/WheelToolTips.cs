using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A wheel slot that shows its tool's name while held.
/// </summary>
public class WheelToolTips : NGUI_buttonBase
{
	/// <summary>
	/// The wheel window's one tip label, put over the slot that is held.
	/// </summary>
	public UILabel tipLabel;

	private int toolId;

	public void SetToolButtonId(int toolId)
	{
		this.toolId = toolId;
	}

	void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			ToolInfo tool = GameManager.GetInstance().ToolManager.GetToolInfoByID(toolId);
			tipLabel.text = tool != null ? tool.ToolName : toolId.ToString();
			tipLabel.transform.position = transform.position;
		}
		tipLabel.gameObject.SetActive(isPressed);
	}
}
