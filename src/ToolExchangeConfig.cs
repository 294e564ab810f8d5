/*
 * Groups exchange rows by tool id. Each row adds one entry (merchandise id, pid, amount) to its
 * tool's ToolExchangeInfo, so a tool with several rows has them all in one list, in file order.
 * LoadConfig rebuilds every group from scratch, and a lookup gives null for a tool that has no
 * rows.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 道具兑换配置：Resources/Config/ToolExchange.xml，每个 &lt;Exchange&gt; 一行，同一道具的多行合成一个 ToolExchangeInfo。
/// </summary>
public class ToolExchangeConfig
{
	private Dictionary<int, ToolExchangeInfo> exchangeInfoDict = new Dictionary<int, ToolExchangeInfo>();

	//装载配置文件，再次调用时重新装载
	public void LoadConfig()
	{
		exchangeInfoDict.Clear();
		foreach(XmlElement row in PVZ_XML_manager.GetConfigRows(Resources.Load("Config/ToolExchange") as TextAsset))
		{
			int toolId = PVZ_XML_manager.GetValue_Int(row.GetAttribute("toolId"));
			ToolExchangeInfo info;
			// The first row of a tool creates its group with an empty list; later rows for that
			// tool only append to it.
			if(!exchangeInfoDict.TryGetValue(toolId, out info))
			{
				info = new ToolExchangeInfo(toolId, new List<ToolExchangeInfo.ExchangeList>());
				exchangeInfoDict.Add(toolId, info);
			}
			info.ExchangeToolList.Add(new ToolExchangeInfo.ExchangeList(PVZ_XML_manager.GetValue_Int(row.GetAttribute("merchandiseId")),
			                                                            PVZ_XML_manager.GetValue_Int(row.GetAttribute("pid")),
			                                                            PVZ_XML_manager.GetValue_Int(row.GetAttribute("exchangeAmount"))));
		}
	}

	//清理数据
	public void Dispose()
	{
		exchangeInfoDict.Clear();
	}

	//根据道具id获取兑换信息，没有则为null
	public ToolExchangeInfo GetToolExchagneInfoById(int toolId)
	{
		ToolExchangeInfo info;
		exchangeInfoDict.TryGetValue(toolId, out info);
		return info;
	}
}
