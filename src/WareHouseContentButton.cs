using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A warehouse cell: a plant or a tool.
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
	public GameObject[] ico_InIco = new GameObject[4];

	public void setFatherWindow(NGUI_windowBase father)
	{
		fatherWindow = father;
	}

	public void EnableIcoInfo()
	{
		throw new NotImplementedException();
	}

	public void DisableIcoInfo()
	{
		throw new NotImplementedException();
	}
}
