using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Control of the hunting screens.
/// </summary>
public class CaveCtrl : ControlBase
{
	public override string GetControlName()
	{
		return typeof(CaveCtrl).ToString();
	}

	/// <summary>
	/// Run after the title bar opens, when a friend's title info is to be shown; null otherwise.
	/// </summary>
	public Action OnSetCavefriendTitleInfo;

	protected override void Init()
	{
		base.Init();
		NeedRecieveNetMessage = true;
	}

	/// <summary>
	/// Asks the server for hunting ground aimId (its name and monsters) and opens its hunting
	/// screen; onFinish gets the screen. A refused request leaves the player where they are.
	/// </summary>
	public void CaveTask(int aimId, Action<GameObject> onFinish)
	{
		NetWorkManager net = GameManager.GetInstance().NetWorkManager;
		Hashtable hash = new Hashtable();
		hash.Add("id", aimId);
		hash.Add("pvz_ios_cookie", net.PVZ_Cookie);
		NetRequestNode node = net.CreateNetNode(this, "CaveGroundInfo", (int)NetDefine.CaveGroundInfo, net.ServerPath + "/pvz/index.php/cave/GetInfo", hash);
		node.onLoadRequestFinish = delegate(object obj)
		{
			CaveWindow window = GameManager.GetInstance().NGUIManager.OpenWindow<CaveWindow>("PVZ_window_hunting");
			window.InitCaveWindow(aimId, obj as HuntGroundInfo);
			onFinish(window.gameObject);
		};
		net.BeginNetNodeList();
	}

	protected override void EventNetMessage(NetRequestNode netNode, net_state state)
	{
		base.EventNetMessage(netNode, state);
		if (netNode.ID == (int)NetDefine.CaveGroundInfo && GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
		{
			netNode.onLoadRequestFinish(JsonMapper.ToObject<HuntGroundInfo>(netNode.FormatResultText));
		}
	}
}
