/*
 * Loads every tool row from a text asset into a dictionary keyed by tool id. Numbers and lists go
 * through the shared XML helpers, and the other attributes stay plain strings. LoadConfig clears
 * and refills the dictionary, lookups give null for an unknown id, and Dispose empties it.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 道具基本配置：Resources/Config/Tool.xml，每个 &lt;Tool&gt; 一行，按道具id保存。
/// </summary>
public class ToolConfig
{
	private Dictionary<int, ToolInfo> toolInfoDict = new Dictionary<int, ToolInfo>();

	//装载配置文件，再次调用时重新装载
	public void LoadConfig()
	{
		toolInfoDict.Clear();
		foreach(XmlElement row in PVZ_XML_manager.GetConfigRows(Resources.Load("Config/Tool") as TextAsset))
		{
			ToolInfo tool = new ToolInfo(PVZ_XML_manager.GetValue_Int(row.GetAttribute("id")),
			                             row.GetAttribute("name"),
			                             PVZ_XML_manager.GetValue_Int(row.GetAttribute("type")),
			                             PVZ_XML_manager.GetValue_Int(row.GetAttribute("sellPrice")),
			                             row.GetAttribute("useCondition"),
			                             row.GetAttribute("useResult"),
			                             row.GetAttribute("describe"),
			                             row.GetAttribute("rare"),
			                             PVZ_XML_manager.GetValue_Int(row.GetAttribute("imgId")),
			                             PVZ_XML_manager.GetValue_IntList(row.GetAttribute("getWay")),
			                             row.GetAttribute("lotteryName"),
			                             PVZ_XML_manager.GetValue_Int(row.GetAttribute("toolAttrbute")));
			// The key is the id held by the built ToolInfo, and a repeated id keeps the last row.
			toolInfoDict[tool.Toolid] = tool;
		}
	}

	//清理数据
	public void Dispose()
	{
		toolInfoDict.Clear();
	}

	//根据道具ID获取道具信息，没有则为null
	public ToolInfo GetToolInfoById(int id)
	{
		ToolInfo tool;
		toolInfoDict.TryGetValue(id, out tool);
		return tool;
	}

	//返回所有道具的信息
	public Dictionary<int, ToolInfo> ReturnAllToolInfo()
	{
		// Returns the dictionary itself rather than a copy, so a caller's changes show in every
		// later lookup, and a reload or Dispose clears what the caller holds.
		return toolInfoDict;
	}
}
