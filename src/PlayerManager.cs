using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using LitJson;
using PlayerDataClass;
using UnityEngine;

/// <summary>
/// Owns the logged-in player's record, tells the registered handlers when its fields change, and
/// sends the player's server requests.
/// </summary>
public class PlayerManager : IDisposable, ManagerInterface
{
	public PlayerInfo playerInfo;

	private Dictionary<PlayerEventEnum, OnPlayerInfoChangeDelegate> playerEvents = new Dictionary<PlayerEventEnum, OnPlayerInfoChangeDelegate>();
	private Dictionary<int, UserGradeInfo> userGrades = new Dictionary<int, UserGradeInfo>();
	/// <summary>
	/// Requests whose replies carry player fields (and call the node's callbacks).
	/// </summary>
	private static readonly List<NetDefine> playerFieldRequests = new List<NetDefine>
	{
		NetDefine.GetFirstPay, NetDefine.GetRMB, NetDefine.GetMonthCardLeftTime, NetDefine.GetVipAward, NetDefine.BuyChallengeTimes
	};

	public void Initialize()
	{
		playerInfo = new PlayerInfo();
		playerInfo.SetInfoChangeHandler(OnPlayerInfoChange);
		LoadUserGradeConfig();
		GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(NetMessageRecieveEvent);
	}

	public void Dispose()
	{
		playerEvents.Clear();
		userGrades.Clear();
		GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(NetMessageRecieveEvent);
	}

	//装载配置文件：玩家等级上限
	private void LoadUserGradeConfig()
	{
		userGrades.Clear();
		foreach (XmlElement row in PVZ_XML_manager.GetConfigRows(Resources.Load("Config/UserGrade") as TextAsset))
		{
			UserGradeInfo grade = new UserGradeInfo();
			grade.MaxHuntTimes = PVZ_XML_manager.GetValue_Int(row.GetAttribute("MaxHuntTimes"));
			grade.MaxWaterTimes = PVZ_XML_manager.GetValue_Int(row.GetAttribute("MaxWaterTimes"));
			grade.MaxExp = PVZ_XML_manager.GetValue_Int(row.GetAttribute("MaxExp"));
			userGrades[PVZ_XML_manager.GetValue_Int(row.GetAttribute("level"))] = grade;
		}
	}

	/// <summary>
	/// The limits of a player level, or null for a level the table does not have.
	/// </summary>
	public UserGradeInfo GetUserGradeLimitInfoByLevel(int level)
	{
		UserGradeInfo grade;
		userGrades.TryGetValue(level, out grade);
		return grade;
	}

	public void RegisterEvent(PlayerEventEnum playerEvent, OnPlayerInfoChangeDelegate handler)
	{
		OnPlayerInfoChangeDelegate handlers;
		playerEvents.TryGetValue(playerEvent, out handlers);
		playerEvents[playerEvent] = handlers - handler + handler;
	}

	public void UnRegisterEvent(PlayerEventEnum playerEvent, OnPlayerInfoChangeDelegate handler)
	{
		OnPlayerInfoChangeDelegate handlers;
		if (playerEvents.TryGetValue(playerEvent, out handlers))
		{
			playerEvents[playerEvent] = handlers - handler;
		}
	}

	private void OnPlayerInfoChange(PlayerInfo info, PlayerEventEnum playerEvent)
	{
		OnPlayerInfoChangeDelegate handlers;
		if (playerEvents.TryGetValue(playerEvent, out handlers) && handlers != null)
		{
			handlers(info, playerEvent);
		}
	}

	private Hashtable CookieHash()
	{
		Hashtable hash = new Hashtable();
		hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		return hash;
	}

	/// <summary>
	/// Queues the player info request; the reply replaces playerInfo and is handed to onFinish.
	/// </summary>
	public NetRequestNode CreateGetPlayerInfoRequest(Action<object> onFinish)
	{
		NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("GetPlayerInfo", (int)NetDefine.GetPlayerInfo,
			GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/user/GetInfo", CookieHash());
		node.onLoadRequestFinish = onFinish;
		return node;
	}

	private NetRequestNode CreatePlayerRequest(string description, NetDefine id, string path, Hashtable hash)
	{
		return GameManager.GetInstance().NetWorkManager.CreateNetNode(description, (int)id,
			GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/" + path, hash);
	}

	/// <summary>
	/// Builds the first recharge state request (first_pay); SendRequestSameTime sends it.
	/// </summary>
	public NetRequestNode GetFirstPayNetRequest()
	{
		return CreatePlayerRequest("GetFirstPay", NetDefine.GetFirstPay, "user/FirstPay", CookieHash());
	}

	/// <summary>
	/// Builds the premium currency balance request (RMB_count).
	/// </summary>
	public NetRequestNode GetRMBNetRequest()
	{
		return CreatePlayerRequest("GetRMB", NetDefine.GetRMB, "user/GetRMB", CookieHash());
	}

	/// <summary>
	/// Builds the month card time request (month_card_time).
	/// </summary>
	public NetRequestNode GetMonthCardLeftTimeNetRequest()
	{
		return CreatePlayerRequest("GetMonthCardLeftTime", NetDefine.GetMonthCardLeftTime, "user/MonthCardTime", CookieHash());
	}

	/// <summary>
	/// Sends exactly these nodes together, one list.
	/// </summary>
	public void SendRequestSameTime(List<NetRequestNode> nodes)
	{
		NetWorkManager net = GameManager.GetInstance().NetWorkManager;
		net.CleanNetNodeList();
		foreach (NetRequestNode node in nodes)
		{
			net.AddNetNodeToList(node);
		}
		net.BeginNetNodeList();
	}

	/// <summary>
	/// Claims the day's VIP gift on the server; the caller shows and adds the tools itself.
	/// </summary>
	public void SendVipAward(Action<object> onFinish)
	{
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		CreatePlayerRequest("GetVipAward", NetDefine.GetVipAward, "user/VipAward", CookieHash()).onLoadRequestFinish = onFinish;
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}

	/// <summary>
	/// Buys count challenge times of the kind with premium currency. onSuccess gets the node; after
	/// it the player's balance and hunt count are set to the server's.
	/// </summary>
	public void BuyChallengeTimes(ChallengeTimesType type, int count, Action<object> onSuccess, Action<object> onFail)
	{
		Hashtable hash = CookieHash();
		hash.Add("type", (int)type);
		hash.Add("num", count);
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		NetRequestNode node = CreatePlayerRequest("BuyChallengeTimes", NetDefine.BuyChallengeTimes, "shop/BuyChallengeTimes", hash);
		node.onLoadRequestFinish = onSuccess;
		node.onLoadRequestError = onFail;
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}

	/// <summary>
	/// The player fields a reply carries replace the player's.
	/// </summary>
	private void ApplyPlayerFields(JSONObject reply)
	{
		if (reply.ContainsKey("first_pay"))
		{
			playerInfo.first_pay = (int)reply["first_pay"].Number;
		}
		if (reply.ContainsKey("month_card_time"))
		{
			playerInfo.month_card_time = (int)reply["month_card_time"].Number;
		}
		if (reply.ContainsKey("RMB_count"))
		{
			playerInfo.RMB_count = (int)reply["RMB_count"].Number;
		}
		if (reply.ContainsKey("hunt_count"))
		{
			playerInfo.hunt_count = (int)reply["hunt_count"].Number;
		}
	}

	void NetMessageRecieveEvent(NetRequestNode netRequest, net_state state)
	{
		if (netRequest.ID == (int)NetDefine.GetPlayerInfo)
		{
			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netRequest))
			{
				PlayerInfo info = JsonMapper.ToObject<PlayerInfo>(netRequest.FormatResultText);
				info.SetInfoChangeHandler(OnPlayerInfoChange);
				playerInfo = info;
				if (netRequest.onLoadRequestFinish != null)
				{
					netRequest.onLoadRequestFinish(playerInfo);
				}
			}
		}
		else if (playerFieldRequests.Contains((NetDefine)netRequest.ID))
		{
			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netRequest))
			{
				if (netRequest.onLoadRequestFinish != null)
				{
					netRequest.onLoadRequestFinish(netRequest);
				}
				ApplyPlayerFields(netRequest.JsonData);
			}
			else if (netRequest.onLoadRequestError != null)
			{
				netRequest.onLoadRequestError(null);
			}
		}
	}
}
