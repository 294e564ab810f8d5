using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A warehouse cell: a plant or a tool. A click on a tool shows where the tool can be got.
/// </summary>
public class WareHouseContentButton : NGUI_buttonBase
{
	public OrganismsInfo orgInfo;
	public MyToolInfo toolInfo;
	public bool isLock;
	public int index;
	public UISprite HPBar;
	public UISprite HPBarBack;
	public UISprite background;
	public UILabel textLabel;
	public UILabel toolName;
	public UILabel toolNum;
	public UITexture ico_UItexture;
	/// <summary>
	/// Place badges: 0 garden, 1 arena, 2 territory, 3 cross-server battle; made when first needed.
	/// </summary>
	public GameObject[] ico_InIco = new GameObject[4];

	public void setFatherWindow(NGUI_windowBase father)
	{
		fatherWindow = father;
	}

	/// <summary>
	/// Shows the plant badges.
	/// </summary>
	public void EnableIcoInfo()
	{
		SetIcoInfoActive(true);
	}

	/// <summary>
	/// Hides the plant part: the badges and the HP bar.
	/// </summary>
	public void DisableIcoInfo()
	{
		SetIcoInfoActive(false);
		HPBar.gameObject.SetActive(false);
		HPBarBack.gameObject.SetActive(false);
	}

	private void SetIcoInfoActive(bool active)
	{
		foreach (GameObject ico in ico_InIco)
		{
			if (ico != null)
			{
				ico.SetActive(active);
			}
		}
	}

	public override void DoClickEvent()
	{
		base.DoClickEvent();
		if (toolInfo != null)
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			ToolAccessControl toolAccessControl = GameManager.GetInstance().UIControlManager.GetControl<ToolAccessControl>() as ToolAccessControl;
			toolAccessControl.SetParentWin(fatherWindow, ToolAccessSourceWin.WareHouse);
			toolAccessControl.OpenSomeToolWin(toolInfo.GetToolInfo());
		}
	}
}
