/*
 * Controller for the jewel mine. It sends three zombie endpoints (gate info, beating a zombie,
 * buying more beats) through one shared request helper, and EventNetMessage hands each accepted
 * reply node straight back to the caller's callback. OpenWindow fetches gate info first and opens
 * JewelMineWindow only with the reply. When the mine was reached from the talent window, it also
 * closes the talent and gem guide windows. HideMainWindow and OpenMainWindow toggle the main
 * window through its control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JewelMineControl : ControlBase
{
	JewelMineWindow jewelMineWindow;

	/*Override Base Method About Control*/
	#region
	public override string GetControlName()
	{
		return typeof(JewelMineControl).ToString();
	}

	protected override void Init()
	{
		base.Init();
		NeedRecieveNetMessage = true;
	}

	public override void OpenWindow()
	{
		base.OpenWindow();
		// This fetch shows no full-screen loading. The window opens inside the success callback,
		// so a rejected reply opens nothing.
		this.RequestGetGateInfo(false, delegate(System.Object obj) {
			jewelMineWindow = GameManager.GetInstance().NGUIManager.OpenWindow<JewelMineWindow>("JewelMineWindow");
			jewelMineWindow.SetJewelMineGateInfor(this, obj as NetRequestNode);

			TalentWindowControl talentWindowControl = GameManager.GetInstance().UIControlManager.GetControl("TalentWindowControl") as TalentWindowControl;
			// Both windows are found by name and must exist and be active, because GameObject.Find
			// returns null otherwise and HideWindow would then throw. The flag is cleared first,
			// so the next open skips this step.
			if (talentWindowControl.IsFormTalentWin == true)
			{
				talentWindowControl.IsFormTalentWin = false;
				GameObject.Find("PlantGeniusWindow").GetComponent<TalentWindow>().HideWindow(true);
				GameObject.Find("GetGemGuideWindow").GetComponent<GemGuideWindow>().HideWindow(true);
			}
		});
	}
	#endregion

	/*Main Window*/
	#region 
	public void HideMainWindow()
	{
		MainWindowControl mainWindowControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
		mainWindowControl.CloseWindow();
	}

	public void OpenMainWindow()
	{
		MainWindowControl mainWindowControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mainWindowControl.OpenWindow();
	}
	#endregion

	/*Send Net Message */
	#region
	public void RequestGetGateInfo(bool isFullScreen, Action<System.Object> OnGetJewelMineDataScuess)
	{
		Hashtable hash = new Hashtable();
		this.RequestInfo("GetInfo", (int)NetDefine.JewelMine_GetGateInfo, "JewelMine_GetGateInfo", hash, isFullScreen, OnGetJewelMineDataScuess);
	}

	public void RequestBeatZombieInfo(int zombieId, Action<System.Object> OnBeatScuess)
	{
		Hashtable hash = new Hashtable();
		hash.Add("zombie_id", zombieId);
		this.RequestInfo("Beat", (int)NetDefine.JewelMine_Beat, "JewelMine_BeatZombie", hash, false, OnBeatScuess);
	}

	public void RequestAddBeatCount(int addTimes, Action<System.Object> OnBuyBeatCountScuess)
	{
		Hashtable hash = new Hashtable();
		hash.Add("num", addTimes);
		this.RequestInfo("BuyCount", (int)NetDefine.JewelMine_BuyCount, "JewelMine_AddBeatTimes", hash, false, OnBuyBeatCountScuess);
	}

	private void RequestInfo(string requestApi, int nodeId, string nodeDescribe, Hashtable hash, 
		bool isSetFullScreen, Action<System.Object> OnRequestScuess)
	{
		// The cookie is added to the caller's table, which therefore must not already hold a
		// cookie key, since Hashtable.Add throws on a duplicate key.
		hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

		// For example, RequestBeatZombieInfo posts zombie_id to ServerPath +
		// "/pvz/index.php/zombie/Beat".
		string requestMsg = GameManager.GetInstance().NetWorkManager.ServerPath
			+ "/pvz/index.php/zombie/" + requestApi;

		NetRequestNode reqNode = GameManager.GetInstance().NetWorkManager
			.CreateNetNode (this, nodeDescribe, nodeId, requestMsg, hash);
		reqNode.onLoadRequestFinish = OnRequestScuess;

		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(isSetFullScreen);
		// The node list is cleared before this node is added and started, so the list holds only
		// this node when it begins.
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		GameManager.GetInstance().NetWorkManager.AddNetNodeToList(reqNode);
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}
	#endregion

	/*解析Server返数据*/
	#region
	protected override void EventNetMessage(NetRequestNode netNode, net_state stateParam)
	{
		base.EventNetMessage(netNode, stateParam);
		// All three cases behave alike: if the reply passes CheckNetDataException, the callback
		// gets the node itself and reads the reply from it.
		switch(netNode.ID)
		{
			case (int)NetDefine.JewelMine_GetGateInfo:
			{
				if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
				{
					if(netNode.onLoadRequestFinish != null)
					{
						netNode.onLoadRequestFinish(netNode);
					}
				}
				break;
			}

			case (int)NetDefine.JewelMine_Beat:
			{
				if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
				{
					if(netNode.onLoadRequestFinish != null)
					{
						netNode.onLoadRequestFinish(netNode);
					}
				}
				break;
			}

			case (int)NetDefine.JewelMine_BuyCount:
			{
				if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
				{
					if(netNode.onLoadRequestFinish != null)
					{
						netNode.onLoadRequestFinish(netNode);
					}
				}
				break;
			}
		}
	}
	#endregion
}

public class JewelMineZombiesInfo
{
	public int isSpecial, direction, maxHp, hp, id, picid, pos;
}

public class JewelMineGateInfo : NetExcepitonData
{
	public int count;
	public int level;
	public int probability;
	public int maxMultiple;
	public List<JewelMineZombiesInfo> zombies;
	public int helper;
	public int canBuyCount;
	public int rate;
	public List<RewardToolInfo> levelReward;
}

public class JewelMineZombieBeatInfo : NetExcepitonData
{
	public List<RewardToolInfo> beatReward;
	public int isDeath;
	public int isFirst;
	public int isLevelUp;
	public int multiple;
	public List<RewardToolInfo> upReward;
	public int probability;
	public List<RewardToolInfo> firstReward;
	public int rate;
}
