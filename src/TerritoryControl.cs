using System;
using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// Control of the territory screens: shows a land from the server (the player's own from the main
/// window, an attacker's from a revenge row) with the title bar in territory mode, and collects a
/// land's money bag.
/// </summary>
public class TerritoryControl : ControlBase
{
	private TerritoryWindow territoryWindow;

	protected override void Init()
	{
		base.Init();
		NeedRecieveNetMessage = true;
	}

	public override string GetControlName()
	{
		return typeof(TerritoryControl).ToString();
	}

	/// <summary>
	/// The player's own territory.
	/// </summary>
	public override void OpenWindow()
	{
		base.OpenWindow();
		GoToTerritoryLand((int)GameManager.GetInstance().PlayerManager.playerInfo.player_ID);
	}

	/// <summary>
	/// Hides the territory and gives the title bar back its main-screen mode.
	/// </summary>
	public override void CloseWindow()
	{
		base.CloseWindow();
		if (territoryWindow != null)
		{
			territoryWindow.HideWindow(true);
		}
		TitleWindowControl titleControl = GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>() as TitleWindowControl;
		titleControl.OpenWindow();
		titleControl.titlewin.AddMoneyButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// Asks for the land of that owner; the reply shows it in the territory window.
	/// </summary>
	public void GoToTerritoryLand(int territoryId)
	{
		SendTerritoryRequest(NetDefine.GetTerritoryInfo, "/pvz/index.php/territory/GetInfo", territoryId);
	}

	/// <summary>
	/// Collects the money bag of that owner's land; onFinish gets the reply node (money, honor).
	/// </summary>
	public void RequestGetRewardFromTerritory(int territoryPlayerId, Action<object> onFinish)
	{
		SendTerritoryRequest(NetDefine.GetTerritoryIncome, "/pvz/index.php/territory/GetIncome", territoryPlayerId).onLoadRequestFinish = onFinish;
	}

	private NetRequestNode SendTerritoryRequest(NetDefine id, string path, int territoryId)
	{
		NetWorkManager net = GameManager.GetInstance().NetWorkManager;
		Hashtable ht = new Hashtable();
		ht.Add("territory_id", territoryId);
		ht.Add("pvz_ios_cookie", net.PVZ_Cookie);
		NetRequestNode node = net.CreateNetNode(this, id.ToString(), (int)id, net.ServerPath + path, ht);
		net.BeginNetNodeList();
		return node;
	}

	protected override void EventNetMessage(NetRequestNode netNode, net_state state)
	{
		base.EventNetMessage(netNode, state);
		if (!GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
		{
			return;
		}
		if (netNode.ID == (int)NetDefine.GetTerritoryInfo)
		{
			TerritoryInfoNetData land = JsonMapper.ToObject<TerritoryInfoNetData>(netNode.FormatResultText);
			territoryWindow = GameManager.GetInstance().NGUIManager.OpenWindow<TerritoryWindow>("TerritoryWindow");
			territoryWindow.InitTerritoryWindow(land);
			TitleWindowControl titleControl = GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>() as TitleWindowControl;
			TitleWindow titleWindow = titleControl.OpenTitleWindowInCondition(ChallengeTimesType.Territory, land.times, null);
			// On another player's land the title bar shows that owner.
			if (land.owner_id != GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
			{
				titleWindow.InitFriendBaseInfo(land.owner);
			}
		}
		else if (netNode.ID == (int)NetDefine.GetTerritoryIncome && netNode.onLoadRequestFinish != null)
		{
			netNode.onLoadRequestFinish(netNode);
		}
	}
}
