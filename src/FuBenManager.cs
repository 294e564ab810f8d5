using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using LitJson;
using UnityEngine;

/// <summary>
/// World dungeon state and rewards: the scene being played, the completion and medal reward
/// tables (Resources/Config/WorldFuBenAward.xml) and the scene's award state from the server.
/// </summary>
public class FuBenManager : IDisposable, ManagerInterface
{
	private int senceID;
	private Dictionary<int, FinishAward> finishAwardDict = new Dictionary<int, FinishAward>();
	private Dictionary<int, FinishAward> medalAwardDict = new Dictionary<int, FinishAward>();

	/// <summary>
	/// The next thresholds the server will reward; one object, updated in place by each reply, so
	/// an open award window sees the new state.
	/// </summary>
	public GetAwardState AwardState = new GetAwardState();

	/// <summary>
	/// The scene's completion points.
	/// </summary>
	public int FinishPoints;

	public void Initialize()
	{
		finishAwardDict.Clear();
		medalAwardDict.Clear();
		foreach (XmlElement row in PVZ_XML_manager.GetConfigRows(Resources.Load("Config/WorldFuBenAward") as TextAsset))
		{
			FinishAward award = new FinishAward();
			award.senceid = PVZ_XML_manager.GetValue_Int(row.GetAttribute("senceid"));
			award.extent = PVZ_XML_manager.GetValue_Int(row.GetAttribute("extent"));
			award.tools = PVZ_XML_manager.GetValue_RewardTools(row.GetAttribute("tools"));
			Dictionary<int, FinishAward> dict = row.Name == "Medal" ? medalAwardDict : finishAwardDict;
			dict[PVZ_XML_manager.GetValue_Int(row.GetAttribute("id"))] = award;
		}
		GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(NetMessageRecieveEvent);
	}

	public void Dispose()
	{
		finishAwardDict.Clear();
		medalAwardDict.Clear();
		GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(NetMessageRecieveEvent);
	}

	public int GetsenceID()
	{
		return senceID;
	}

	public void SetsenceID(int id)
	{
		senceID = id;
	}

	/// <summary>
	/// Completion rewards of all scenes, in table order (thresholds rising within a scene).
	/// </summary>
	public Dictionary<int, FinishAward> GetWorldFuBenFinishAwardDict()
	{
		return finishAwardDict;
	}

	public Dictionary<int, FinishAward> GetWorldFuBenMedalAwardDict()
	{
		return medalAwardDict;
	}

	/// <summary>
	/// Asks the server for the scene's completion points and award state; onFinish runs when they
	/// have arrived.
	/// </summary>
	public void RequestWorldFuBenInfo(int senceId, Action<object> onFinish)
	{
		NetRequestNode node = CreateNode("WorldFuBenInfo", NetDefine.WorldFuBenInfo, "GetInfo", senceId);
		node.onLoadRequestFinish = onFinish;
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}

	/// <summary>
	/// Claims the scene's current reward: type 1 completion, 2 medals. The server answers with the
	/// next thresholds, and an open award window redraws its tab with them.
	/// </summary>
	public void SendGetAward(int type, int senceId)
	{
		NetRequestNode node = CreateNode("WorldFuBenGetAward", NetDefine.WorldFuBenGetAward, "GetAward", senceId);
		node.postData.Add("type", type);
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}

	private NetRequestNode CreateNode(string desc, NetDefine id, string action, int senceId)
	{
		NetWorkManager net = GameManager.GetInstance().NetWorkManager;
		Hashtable hash = new Hashtable();
		hash.Add("scene", senceId);
		hash.Add("pvz_ios_cookie", net.PVZ_Cookie);
		return net.CreateNetNode(desc, (int)id, net.ServerPath + "/pvz/index.php/dungeon/" + action, hash);
	}

	void NetMessageRecieveEvent(NetRequestNode netRequest, net_state state)
	{
		if (netRequest.ID != (int)NetDefine.WorldFuBenInfo && netRequest.ID != (int)NetDefine.WorldFuBenGetAward)
		{
			return;
		}
		if (!GameManager.GetInstance().NetWorkManager.CheckNetDataException(netRequest))
		{
			return;
		}
		GetAwardState newState = JsonMapper.ToObject<GetAwardState>(netRequest.FormatResultText);
		AwardState.integral = newState.integral;
		AwardState.medal = newState.medal;
		if (netRequest.ID == (int)NetDefine.WorldFuBenInfo)
		{
			FinishPoints = (int)netRequest.JsonData["points"].Number;
			if (netRequest.onLoadRequestFinish != null)
			{
				netRequest.onLoadRequestFinish(AwardState);
			}
		}
		else
		{
			// The open award window redraws its current tab as the tab's button does.
			GameObject awardObj = GameObject.Find("PVZ_window_dungeonAward");
			if (awardObj != null)
			{
				PVZ_window_dungeonAward awardWindow = awardObj.GetComponent<PVZ_window_dungeonAward>();
				awardWindow.buttonEventBase(awardWindow.AwardFinish.isChecked ? "AwardFinish" : "AwardMedal");
			}
		}
	}
}
