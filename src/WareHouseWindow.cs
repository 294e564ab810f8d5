using System;
using UnityEngine;

/// <summary>
/// The warehouse window: one tab button per WHTapContentEnum member (named after it) and the
/// content whose cells show the chosen tab's list of WareHouseWinContol. The layout destroys it
/// on close: ToolAccessControl closes it as the parent window and then finds it again by name,
/// which a destroyed window still allows until the frame ends (a hidden one would not).
/// </summary>
public class WareHouseWindow : NGUI_windowBase
{
	public PVZ_contentWareHouse_Tap content;

	/// <summary>
	/// Cells are reused across tabs: the plant parts are hidden first, so a cell that the new tab
	/// leaves empty shows no plant badge.
	/// </summary>
	public void RefillContent()
	{
		foreach (WareHouseContentButton cell in content.GetComponentsInChildren<WareHouseContentButton>())
		{
			cell.DisableIcoInfo();
		}
		content.fatherWindow = this;
		content.InitContent();
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		if (Enum.IsDefined(typeof(WHTapContentEnum), gameObjName))
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			WareHouseWinContol control = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
			control.chooseContentType = (WHTapContentEnum)Enum.Parse(typeof(WHTapContentEnum), gameObjName);
			RefillContent();
		}
		else if (gameObjName == "CloseButton")
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			HideWindow(true);
		}
	}
}
