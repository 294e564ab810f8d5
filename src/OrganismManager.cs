using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using LitJson;
using UnityEngine;

/// <summary>
/// 植物管理: the plant prototype, quality and skill tables (Resources/Config), the plants' icons,
/// models and place badges, and the plant ranking request.
/// </summary>
public class OrganismManager : IDisposable, ManagerInterface
{
	/// <summary>
	/// Badge of a warehouse plant cell: where the plant is placed.
	/// </summary>
	public enum IconType
	{
		OrganismInGraden,
		OrganismInArena,
		OrganismInTerritory,
		OrganismInServerBattle,
	}

	private Dictionary<int, OrganismsBaseInfo> organismBaseInfos = new Dictionary<int, OrganismsBaseInfo>();
	private Dictionary<int, int> organismBaseQualitys = new Dictionary<int, int>();
	private Dictionary<int, OrganismQualityInfo> qualityInfos = new Dictionary<int, OrganismQualityInfo>();
	private Dictionary<int, Color> qualityColors = new Dictionary<int, Color>();
	private Dictionary<int, SkillInfo> skillInfos = new Dictionary<int, SkillInfo>();

	public void Initialize()
	{
		Dispose();
		GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(NetMessageRecieveEvent);
		foreach (XmlElement row in PVZ_XML_manager.GetConfigRows(Resources.Load("Config/Organism") as TextAsset))
		{
			OrganismsBaseInfo baseInfo = new OrganismsBaseInfo();
			baseInfo.Name = row.GetAttribute("name");
			baseInfo.GridNum = PVZ_XML_manager.GetValue_Int(row.GetAttribute("gridNum"));
			baseInfo.OrgHeight = PVZ_XML_manager.GetValue_Int(row.GetAttribute("orgHeight"));
			int id = PVZ_XML_manager.GetValue_Int(row.GetAttribute("id"));
			organismBaseInfos[id] = baseInfo;
			organismBaseQualitys[id] = PVZ_XML_manager.GetValue_Int(row.GetAttribute("quality"));
		}
		foreach (XmlElement row in PVZ_XML_manager.GetConfigRows(Resources.Load("Config/OrganismQuality") as TextAsset))
		{
			int id = PVZ_XML_manager.GetValue_Int(row.GetAttribute("id"));
			OrganismQualityInfo quality = new OrganismQualityInfo();
			quality.QualityName = row.GetAttribute("name");
			qualityInfos[id] = quality;
			string[] rgba = row.GetAttribute("color").Split(' ');
			qualityColors[id] = new Color(float.Parse(rgba[0], System.Globalization.CultureInfo.InvariantCulture),
				float.Parse(rgba[1], System.Globalization.CultureInfo.InvariantCulture),
				float.Parse(rgba[2], System.Globalization.CultureInfo.InvariantCulture),
				float.Parse(rgba[3], System.Globalization.CultureInfo.InvariantCulture));
		}
		foreach (XmlElement row in PVZ_XML_manager.GetConfigRows(Resources.Load("Config/OrganismSkill") as TextAsset))
		{
			SkillInfo skill = new SkillInfo();
			skill.name = row.GetAttribute("name");
			skill.grade = PVZ_XML_manager.GetValue_Int(row.GetAttribute("grade"));
			skillInfos[PVZ_XML_manager.GetValue_Int(row.GetAttribute("id"))] = skill;
		}
	}

	public void Dispose()
	{
		organismBaseInfos.Clear();
		organismBaseQualitys.Clear();
		qualityInfos.Clear();
		qualityColors.Clear();
		skillInfos.Clear();
		GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(NetMessageRecieveEvent);
	}

	//根据原型id获取植物基础信息，没有则为null
	public OrganismsBaseInfo GetOrganismBaseInfoById(int prototypeId)
	{
		OrganismsBaseInfo baseInfo;
		organismBaseInfos.TryGetValue(prototypeId, out baseInfo);
		return baseInfo;
	}

	public OrganismQualityInfo GetOrganismQualityById(int qualityId)
	{
		OrganismQualityInfo quality;
		qualityInfos.TryGetValue(qualityId, out quality);
		return quality;
	}

	/// <summary>
	/// The colour a quality is shown in; white for a quality the table does not have.
	/// </summary>
	public Color GetQulityColorByQualityId(int qualityId)
	{
		Color color;
		if (qualityColors.TryGetValue(qualityId, out color))
		{
			return color;
		}
		return Color.white;
	}

	public SkillInfo GetOrganismSkillById(int skillId)
	{
		SkillInfo skill;
		skillInfos.TryGetValue(skillId, out skill);
		return skill;
	}

	public Texture2D GetOrginsmIcon(int prototypeId)
	{
		return Resources.Load("PVZ/Texture/organism_ico/" + prototypeId) as Texture2D;
	}

	/// <summary>
	/// A plant of the prototype at its base quality, for drawing and not owned by anyone.
	/// </summary>
	public OrganismsInfo CreateTempOrganism(int prototypeId)
	{
		OrganismsInfo org = new OrganismsInfo();
		org.Pid = prototypeId;
		organismBaseQualitys.TryGetValue(prototypeId, out org.QualityId);
		org.Grade = 1;
		org.Hp = "0";
		org.HpMax = "0";
		return org;
	}

	/// <summary>
	/// A new copy of the prototype's model (Resources/PVZ/Organism/pid); for the UI it is put on
	/// the UI layer.
	/// </summary>
	public GameObject LoadOrganismModelByOrgPid(int prototypeId, bool isUI)
	{
		GameObject prefab = Resources.Load("PVZ/Organism/" + prototypeId) as GameObject;
		GameObject model = GameObject.Instantiate(prefab) as GameObject;
		if (isUI)
		{
			model.layer = 5;
		}
		return model;
	}

	/// <summary>
	/// The badge of a place, as a child of the cell.
	/// </summary>
	public GameObject CreatePlantIcon(IconType type, GameObject parent)
	{
		GameObject icon = NGUITools.AddChild(parent, Resources.Load("UI/PlantIcon") as GameObject);
		icon.name = type.ToString();
		icon.GetComponent<UISprite>().spriteName = type.ToString();
		return icon;
	}

	/// <summary>
	/// Asks for page rankInterval (from 1, 30 plants a page) of the plants' fighting-power ranking;
	/// onSuccess gets the OrganismRankNetData, onFail (may be null) null.
	/// </summary>
	public void GetOrgFightRank(int rankInterval, Action<object> onSuccess, Action<object> onFail)
	{
		NetWorkManager net = GameManager.GetInstance().NetWorkManager;
		Hashtable hash = new Hashtable();
		hash.Add("page", rankInterval);
		hash.Add("pvz_ios_cookie", net.PVZ_Cookie);
		NetRequestNode node = net.CreateNetNode("GetOrgFightRank", (int)NetDefine.GetOrgFightRank,
			net.ServerPath + "/pvz/index.php/rank/OrgFightRank", hash);
		node.onLoadRequestFinish = onSuccess;
		node.onLoadRequestError = onFail;
		net.BeginNetNodeList();
	}

	void NetMessageRecieveEvent(NetRequestNode netRequest, net_state state)
	{
		if (netRequest.ID != (int)NetDefine.GetOrgFightRank)
		{
			return;
		}
		if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netRequest))
		{
			if (netRequest.onLoadRequestFinish != null)
			{
				netRequest.onLoadRequestFinish(JsonMapper.ToObject<OrganismRankNetData>(netRequest.FormatResultText));
			}
		}
		else if (netRequest.onLoadRequestError != null)
		{
			netRequest.onLoadRequestError(null);
		}
	}
}
