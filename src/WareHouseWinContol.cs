using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Control of the warehouse window: the lists each tab shows.
/// </summary>
public class WareHouseWinContol : ControlBase
{
	public override string GetControlName()
	{
		return typeof(WareHouseWinContol).ToString();
	}

	public WHTapContentEnum chooseContentType;
	public List<OrganismsInfo> orgList;
	public List<MyToolInfo> toolList;
	public List<MyToolInfo> matList;
	public List<MyToolInfo> treasureBoxList;
	public List<MyToolInfo> bookList;
	public List<MyToolInfo> gemList;

	/// <summary>
	/// Fills the tab lists from the warehouse and opens the window on the plants tab.
	/// </summary>
	public override void OpenWindow()
	{
		base.OpenWindow();
		FillLists();
		chooseContentType = WHTapContentEnum.Org;
		GameManager.GetInstance().NGUIManager.OpenWindow<WareHouseWindow>("PVZ_windowWareHouse").RefillContent();
	}

	/// <summary>
	/// Tools are sorted into the tabs by their type in the tool table: 11-16 material, 3 treasure
	/// box, 24-26 book, 27-31 and 33-35 gem, any other type a tool.
	/// </summary>
	private void FillLists()
	{
		orgList = GameManager.GetInstance().WareHouseManager.GetOrganismList();
		toolList = new List<MyToolInfo>();
		matList = new List<MyToolInfo>();
		treasureBoxList = new List<MyToolInfo>();
		bookList = new List<MyToolInfo>();
		gemList = new List<MyToolInfo>();
		foreach (MyToolInfo tool in GameManager.GetInstance().WareHouseManager.GetToolList().Values)
		{
			int type = tool.GetToolInfo().ToolType;
			if (type >= 11 && type <= 16)
			{
				matList.Add(tool);
			}
			else if (type == 3)
			{
				treasureBoxList.Add(tool);
			}
			else if (type >= 24 && type <= 26)
			{
				bookList.Add(tool);
			}
			else if ((type >= 27 && type <= 31) || (type >= 33 && type <= 35))
			{
				gemList.Add(tool);
			}
			else
			{
				toolList.Add(tool);
			}
		}
	}
}
