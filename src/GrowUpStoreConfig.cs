/*
 * Reads the growth shop goods from a text asset into a dictionary keyed by goods id, so a lookup
 * by id returns that row or null. LoadConfig must run before any lookup; it clears and refills the
 * dictionary, and Dispose empties it again.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 成长商店配置：Resources/Config/GrowUpStore.xml，每个 &lt;Goods&gt; 一行（商品ID、奖励道具、奖励金币、价格）。
/// </summary>
public class GrowUpStoreConfig
{
	private Dictionary<int, GrowUpConfigData> configDataDict = new Dictionary<int, GrowUpConfigData>();

	//装载配置文件，再次调用时重新装载
	public void LoadConfig()
	{
		configDataDict.Clear();
		foreach(XmlElement row in PVZ_XML_manager.GetConfigRows(Resources.Load("Config/GrowUpStore") as TextAsset))
		{
			GrowUpConfigData data = new GrowUpConfigData(PVZ_XML_manager.GetValue_Int(row.GetAttribute("gid")),
			                                             PVZ_XML_manager.GetValue_RewardTools(row.GetAttribute("rewards")),
			                                             PVZ_XML_manager.GetValue_Int(row.GetAttribute("rewardGold")),
			                                             PVZ_XML_manager.GetValue_Int(row.GetAttribute("price")));
			// A later row with the same gid replaces the earlier one rather than throwing, as Add
			// would.
			configDataDict[data.gid] = data;
		}
	}

	//清理数据
	public void Dispose()
	{
		configDataDict.Clear();
	}

	//根据商品ID获取配置，没有则为null
	public GrowUpConfigData GetGroupUpStoreConfigData(int goodsId)
	{
		GrowUpConfigData data;
		configDataDict.TryGetValue(goodsId, out data);
		return data;
	}
}
