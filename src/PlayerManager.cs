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
		playerEvents[playerEvent] = handlers + handler;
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

	public NetRequestNode GetFirstPayNetRequest()
	{
		throw new NotImplementedException();
	}

	public NetRequestNode GetRMBNetRequest()
	{
		throw new NotImplementedException();
	}

	public NetRequestNode GetMonthCardLeftTimeNetRequest()
	{
		throw new NotImplementedException();
	}

	public void SendRequestSameTime(List<NetRequestNode> nodes)
	{
		throw new NotImplementedException();
	}

	public void SendVipAward(Action<object> onFinish)
	{
		throw new NotImplementedException();
	}

	public void BuyChallengeTimes(ChallengeTimesType type, int count, Action<object> onSuccess, Action<object> onFail)
	{
		throw new NotImplementedException();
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
	}
}
