using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 多语言文本表：从 Resources/Language.xml 读取，按 "@Key" 取文本。
/// </summary>
public class LanguageManager : ManagerInterface
{
	private Dictionary<string, string> languageDict = new Dictionary<string, string>();

	/// <summary>
	/// Loads every &lt;Text key="@..."&gt; entry of the language table; calling it again reloads.
	/// </summary>
	public void Initialize()
	{
		languageDict.Clear();
		foreach(XmlElement row in PVZ_XML_manager.GetConfigRows(Resources.Load("Language") as TextAsset))
		{
			languageDict[row.GetAttribute("key")] = row.InnerText;
		}
	}

	public void Dispose()
	{
		languageDict.Clear();
	}

	/// <summary>
	/// Text for a key; an unknown key is returned as it is.
	/// </summary>
	public string GetLanguageByName(string key)
	{
		string text;
		if(key!=null&&languageDict.TryGetValue(key, out text))
		{
			return text;
		}
		return key;
	}

	/// <summary>
	/// Text for a key with {0}..{4} replaced by the arguments in order; a null argument counts as empty.
	/// </summary>
	public string GetLanguageByName(string key, params string[] args)
	{
		string text = GetLanguageByName(key);
		if(text==null||args==null)
		{
			return text;
		}
		for(int i = 0; i < args.Length; i++)
		{
			text = text.Replace("{" + i + "}", args[i] ?? string.Empty);
		}
		return text;
	}
}
