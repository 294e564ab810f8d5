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
}
