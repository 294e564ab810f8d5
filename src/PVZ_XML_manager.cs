using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// XML配置表工具：把表的文本拆成一行一行的节点，并把属性值转换成数字和列表。
/// </summary>
public class PVZ_XML_manager
{
	/// <summary>
	/// Returns the row elements under the root of an XML table; a missing table gives an empty list.
	/// </summary>
	public static List<XmlElement> GetConfigRows(TextAsset textAsset)
	{
		List<XmlElement> rows = new List<XmlElement>();
		if(textAsset==null)
		{
			Debug.LogError("config table not found");
			return rows;
		}
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(textAsset.text);
		foreach(XmlNode node in doc.DocumentElement.ChildNodes)
		{
			XmlElement row = node as XmlElement;
			if(row!=null)
			{
				rows.Add(row);
			}
		}
		return rows;
	}

	//空字符串为0
	public static decimal GetValue_Decimal(string value)
	{
		if(string.IsNullOrEmpty(value))
		{
			return 0;
		}
		return decimal.Parse(value, CultureInfo.InvariantCulture);
	}

	//空字符串为0
	public static int GetValue_Int(string value)
	{
		if(string.IsNullOrEmpty(value))
		{
			return 0;
		}
		return int.Parse(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// "1,4,7" → [1, 4, 7]; an empty value gives null (nothing listed).
	/// </summary>
	public static List<int> GetValue_IntList(string value)
	{
		if(string.IsNullOrEmpty(value))
		{
			return null;
		}
		List<int> list = new List<int>();
		foreach(string item in value.Split(','))
		{
			list.Add(GetValue_Int(item.Trim()));
		}
		return list;
	}

	/// <summary>
	/// Reward tools written as "id,amount;id,amount"; an empty value gives an empty list.
	/// </summary>
	public static List<RewardToolInfo> GetValue_RewardTools(string value)
	{
		List<RewardToolInfo> rewards = new List<RewardToolInfo>();
		if(string.IsNullOrEmpty(value))
		{
			return rewards;
		}
		foreach(string item in value.Split(';'))
		{
			string[] pair = item.Split(',');
			if(pair.Length==2)
			{
				rewards.Add(new RewardToolInfo(GetValue_Int(pair[0].Trim()), GetValue_Int(pair[1].Trim())));
			}
		}
		return rewards;
	}
}
