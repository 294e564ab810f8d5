using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The player's warehouse as the server last sent it: tool stock, plants and where the plants are
/// placed, plus the warehouse's server requests.
/// </summary>
public class WareHouseManager : IDisposable, ManagerInterface
{
	private Dictionary<int, MyToolInfo> toolList = new Dictionary<int, MyToolInfo>();
	private WareHouseData wareHouseData;
	private List<OrganismsInfo> organismList = new List<OrganismsInfo>();
	private List<int> orgIdsInArena;
	private List<int> orgIdsInTerritory;
	private List<int> orgIdsInServerBattle;

	public void Initialize()
	{
		toolList.Clear();
		GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(NetMessageRecieveEvent);
	}

	public void Dispose()
	{
		toolList.Clear();
		GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(NetMessageRecieveEvent);
	}

	/// <summary>
	/// Queues the warehouse request; the reply replaces the stock and is handed to onFinish.
	/// </summary>
	public NetRequestNode CreateGetWareHouseInfoRequest(Action<object> onFinish)
	{
		Hashtable hash = new Hashtable();
		hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
		NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("GetWareHouseInfo", (int)NetDefine.GetWareHouseInfo,
			GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/warehouse/GetInfo", hash);
		node.onLoadRequestFinish = onFinish;
		return node;
	}

	void NetMessageRecieveEvent(NetRequestNode netRequest, net_state state)
	{
		if (netRequest.ID == (int)NetDefine.GetWareHouseInfo)
		{
			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netRequest))
			{
				SetWareHouseData(JsonMapper.ToObject<WareHouseData>(netRequest.FormatResultText));
				if (netRequest.onLoadRequestFinish != null)
				{
					netRequest.onLoadRequestFinish(wareHouseData);
				}
			}
		}
		else if (netRequest.ID == (int)NetDefine.UseToolInWareHouse || netRequest.ID == (int)NetDefine.BuyAndUseVipCard)
		{
			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netRequest))
			{
				if (netRequest.onLoadRequestFinish != null)
				{
					netRequest.onLoadRequestFinish(JsonMapper.ToObject<AddVipTimeNetData>(netRequest.FormatResultText));
				}
			}
			else if (netRequest.onLoadRequestError != null)
			{
				netRequest.onLoadRequestError(null);
			}
		}
		else if (netRequest.ID == (int)NetDefine.UpdateBattleOrgInfo)
		{
			if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netRequest))
			{
				OrganismInfoListNetData data = JsonMapper.ToObject<OrganismInfoListNetData>(netRequest.FormatResultText);
				foreach (WareHouseOrgInfo info in data.orgs)
				{
					OrganismsInfo org = organismList.Find(o => o.Id == UnityUtilty.ConvertData<int>(info.id));
					if (org != null)
					{
						org.Grade = UnityUtilty.ConvertData<int>(info.grade);
						org.Hp = info.hp;
						org.HpMax = info.hpMax;
					}
				}
				netRequest.onLoadRequestFinish(data);
			}
			else if (netRequest.onLoadRequestError != null)
			{
				netRequest.onLoadRequestError(null);
			}
		}
	}

	/// <summary>
	/// Tools arrive packed as "id,amount;" repeated; the placed plants as "id,id".
	/// </summary>
	private void SetWareHouseData(WareHouseData data)
	{
		wareHouseData = data;
		toolList.Clear();
		if (!string.IsNullOrEmpty(data.tools))
		{
			foreach (string piece in data.tools.Split(';'))
			{
				string[] tool = piece.Split(',');
				if (tool.Length == 2)
				{
					AddTool(UnityUtilty.ConvertData<int>(tool[0]), UnityUtilty.ConvertData<int>(tool[1]));
				}
			}
		}
		organismList.Clear();
		if (data.organisms != null)
		{
			foreach (WareHouseOrg org in data.organisms)
			{
				organismList.Add(CreateOrganismsInfo(org.orgInfo));
			}
		}
		orgIdsInArena = ParseIds(data.orgInArena);
		orgIdsInTerritory = ParseIds(data.orgInTerritory);
		orgIdsInServerBattle = ParseIds(data.orgInServerbattle);
	}

	private OrganismsInfo CreateOrganismsInfo(WareHouseOrgInfo orgInfo)
	{
		OrganismsInfo org = new OrganismsInfo();
		org.Id = UnityUtilty.ConvertData<int>(orgInfo.id);
		org.Pid = UnityUtilty.ConvertData<int>(orgInfo.pid);
		org.QualityId = UnityUtilty.ConvertData<int>(orgInfo.qualityId);
		org.GardenID = orgInfo.gradenId;
		org.Grade = UnityUtilty.ConvertData<int>(orgInfo.grade);
		org.Hp = orgInfo.hp;
		org.HpMax = orgInfo.hpMax;
		return org;
	}

	/// <summary>
	/// The player's plants, in the order the server sent them.
	/// </summary>
	public List<OrganismsInfo> GetOrganismList()
	{
		return organismList;
	}

	private List<int> ParseIds(string ids)
	{
		if (string.IsNullOrEmpty(ids))
		{
			return null;
		}
		List<int> list = new List<int>();
		foreach (string id in ids.Split(','))
		{
			if (id != string.Empty)
			{
				list.Add(UnityUtilty.ConvertData<int>(id));
			}
		}
		return list;
	}

	public void AddTool(int toolId, int amount)
	{
		MyToolInfo tool;
		if (toolList.TryGetValue(toolId, out tool))
		{
			tool.ToolAmount += amount;
		}
		else
		{
			toolList.Add(toolId, new MyToolInfo(toolId, amount));
		}
	}

	/// <summary>
	/// A tool used up leaves the warehouse.
	/// </summary>
	public void RemoveToolFromWareHouse(int toolId, int amount)
	{
		MyToolInfo tool;
		if (toolList.TryGetValue(toolId, out tool))
		{
			tool.ToolAmount -= amount;
			if (tool.ToolAmount <= 0)
			{
				toolList.Remove(toolId);
			}
		}
	}

	/// <summary>
	/// The stock of a tool; a tool the player has none of gives an entry of amount 0.
	/// </summary>
	public MyToolInfo GetMyToolInfoByIDfromWareHouse(int toolId)
	{
		MyToolInfo tool;
		if (toolList.TryGetValue(toolId, out tool))
		{
			return tool;
		}
		return new MyToolInfo(toolId, 0);
	}

	public Dictionary<int, MyToolInfo> GetToolList()
	{
		return toolList;
	}

	public int GetOpenedOrgGridAmount()
	{
		return wareHouseData != null ? wareHouseData.orgGridNum : 0;
	}

	public List<int> GetOrganismIdsInArena()
	{
		return orgIdsInArena;
	}

	public List<int> GetOrganismIdsInTerritory()
	{
		return orgIdsInTerritory;
	}

	public List<int> GetOrganismIdsInServerBattle()
	{
		return orgIdsInServerBattle;
	}

	/// <summary>
	/// Uses count of the tool on the server (VIP cards 499/500, challenge books 6/7). onSuccess gets
	/// the reply as AddVipTimeNetData, the player's VIP state afterwards; the caller takes the tools
	/// from the stock.
	/// </summary>
	public void UseToolInWareHouse(int toolId, int count, Action<object> onFail, Action<object> onSuccess)
	{
		Hashtable hash = new Hashtable();
		hash.Add("tool_id", toolId);
		hash.Add("num", count);
		SendToolRequest("UseToolInWareHouse", NetDefine.UseToolInWareHouse, "warehouse/UseTool", hash, onFail, onSuccess);
	}

	/// <summary>
	/// Buys one VIP card with premium currency and uses it at once; onSuccess as UseToolInWareHouse.
	/// </summary>
	public void BuyAndUseVipCard(int toolId, Action<object> onFail, Action<object> onSuccess)
	{
		Hashtable hash = new Hashtable();
		hash.Add("tool_id", toolId);
		SendToolRequest("BuyAndUseVipCard", NetDefine.BuyAndUseVipCard, "shop/BuyVipCard", hash, onFail, onSuccess);
	}

	private void SendToolRequest(string description, NetDefine id, string path, Hashtable hash, Action<object> onFail, Action<object> onSuccess)
	{
		NetWorkManager net = GameManager.GetInstance().NetWorkManager;
		hash.Add("pvz_ios_cookie", net.PVZ_Cookie);
		net.CleanNetNodeList();
		NetRequestNode node = net.CreateNetNode(description, (int)id, net.ServerPath + "/pvz/index.php/" + path, hash);
		node.onLoadRequestFinish = onSuccess;
		node.onLoadRequestError = onFail;
		net.BeginNetNodeList();
	}

	/// <summary>
	/// After a battle, asks the state of the plants orgIds ("a,b,c"); the warehouse's plants take
	/// it and onFinish gets the OrganismInfoListNetData.
	/// </summary>
	public void RequestUpdateBattleOrgInfo(string orgIds, Action<object> onFinish, Action<object> onFail)
	{
		Hashtable hash = new Hashtable();
		hash.Add("org_ids", orgIds);
		SendToolRequest("UpdateBattleOrgInfo", NetDefine.UpdateBattleOrgInfo, "warehouse/BattleOrgInfo", hash, onFail, onFinish);
	}
}
