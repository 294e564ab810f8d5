using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 道具获取途径配置：Resources/Config/ToolGetWay.xml，每个 &lt;Way&gt; 一行。
/// FunctionModelId 1 = 狩猎场 (AimId = hunting ground), 2 = 世界副本 (AimId = scene).
/// </summary>
public class ToolGetWayConfig
{
	private Dictionary<int, ToolGetWaysInfo> wayInfoDict = new Dictionary<int, ToolGetWaysInfo>();

	//装载配置文件，再次调用时重新装载
	public void LoadConfig()
	{
		wayInfoDict.Clear();
		foreach(XmlElement row in PVZ_XML_manager.GetConfigRows(Resources.Load("Config/ToolGetWay") as TextAsset))
		{
			ToolGetWaysInfo way = new ToolGetWaysInfo(PVZ_XML_manager.GetValue_Int(row.GetAttribute("id")),
			                                          PVZ_XML_manager.GetValue_Int(row.GetAttribute("functionModelId")),
			                                          PVZ_XML_manager.GetValue_Int(row.GetAttribute("aimId")),
			                                          row.GetAttribute("functionModelName"),
			                                          row.GetAttribute("chapterChildName"),
			                                          PVZ_XML_manager.GetValue_Int(row.GetAttribute("grade")));
			wayInfoDict[way.ToolGetWayId] = way;
		}
	}

	//清理数据
	public void Dispose()
	{
		wayInfoDict.Clear();
	}

	//根据途径id获取信息，没有则为null
	public ToolGetWaysInfo GetToolWayInfoById(int id)
	{
		ToolGetWaysInfo way;
		wayInfoDict.TryGetValue(id, out way);
		return way;
	}

	/// <summary>
	/// The ways of a tool's way-id list in the list's order; ids not in the table are skipped,
	/// a null list gives null.
	/// </summary>
	public List<ToolGetWaysInfo> GetToolWayInfoListById(List<int> ids)
	{
		if(ids==null)
		{
			return null;
		}
		List<ToolGetWaysInfo> ways = new List<ToolGetWaysInfo>();
		foreach(int id in ids)
		{
			ToolGetWaysInfo way = GetToolWayInfoById(id);
			if(way!=null)
			{
				ways.Add(way);
			}
		}
		return ways;
	}
}
