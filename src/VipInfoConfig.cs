/*
 * Loads the VIP levels from a text asset into a dictionary keyed by level. In the same pass it
 * keeps the row with the highest level for GetMaxVipLevel. LoadConfig and Dispose reset both
 * together, and a lookup gives null for a level with no row.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// VIP等级配置：Resources/Config/Vip.xml，每个 &lt;Vip&gt; 一行（等级、经验范围、奖励道具、描述）。
/// </summary>
public class VipInfoConfig
{
	private Dictionary<int, VipInfo> vipInfoDict = new Dictionary<int, VipInfo>();
	private VipInfo maxVipInfo;

	//装载配置文件，再次调用时重新装载
	public void LoadConfig()
	{
		vipInfoDict.Clear();
		maxVipInfo = null;
		foreach(XmlElement row in PVZ_XML_manager.GetConfigRows(Resources.Load("Config/Vip") as TextAsset))
		{
			VipInfo vipInfo = new VipInfo(PVZ_XML_manager.GetValue_Int(row.GetAttribute("level")),
			                              PVZ_XML_manager.GetValue_Int(row.GetAttribute("minExp")),
			                              PVZ_XML_manager.GetValue_Int(row.GetAttribute("maxExp")),
			                              PVZ_XML_manager.GetValue_RewardTools(row.GetAttribute("rewards")),
			                              row.GetAttribute("describe"));
			vipInfoDict[vipInfo.VipLevel] = vipInfo;
			// The test is strictly greater-than, so among rows sharing the top level the first
			// stays as the maximum, while the dictionary keeps the last. For example, levels 1, 3,
			// 2 leave level 3.
			if(maxVipInfo==null||vipInfo.VipLevel>maxVipInfo.VipLevel)
			{
				maxVipInfo = vipInfo;
			}
		}
	}

	//清理数据
	public void Dispose()
	{
		vipInfoDict.Clear();
		maxVipInfo = null;
	}

	//根据VIP等级获取信息，没有则为null
	public VipInfo GetVipInfoByLevel(int level)
	{
		VipInfo vipInfo;
		vipInfoDict.TryGetValue(level, out vipInfo);
		return vipInfo;
	}

	//最高VIP等级的信息
	public VipInfo GetMaxVipLevel()
	{
		return maxVipInfo;
	}
}
