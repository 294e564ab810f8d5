using System;
using System.Xml;
using UnityEngine;

/// <summary>
/// 游戏设置：服务器地址、账号cookie、平台和上次登录的服务器，启动时从 Resources/Settings.xml 读取。
/// The values are plain fields, so a run or a test can point them elsewhere after Initialize and
/// before the first request.
/// </summary>
public class GameSettingManager : ManagerInterface
{
	//服务器地址，如 http://127.0.0.1:8000
	public string ServerPath;
	//账号cookie，请求时作为 pvz_ios_cookie 发送
	public string Cookie;
	//发布平台
	public pvz_plantform Platform = pvz_plantform.general;
	//上次登录的服务器id
	public int LastLoginServerId;
	//GM状态服务地址，throwMessage 向它报告
	public string GmPath;

	public void Initialize()
	{
		foreach(XmlElement row in PVZ_XML_manager.GetConfigRows(Resources.Load("Settings") as TextAsset))
		{
			string value = row.InnerText.Trim();
			switch(row.Name)
			{
			case "ServerPath":
				ServerPath = value;
				break;
			case "Cookie":
				Cookie = value;
				break;
			case "Platform":
				Platform = (pvz_plantform)Enum.Parse(typeof(pvz_plantform), value);
				break;
			case "GmPath":
				GmPath = value;
				break;
			case "LastLoginServerId":
				LastLoginServerId = PVZ_XML_manager.GetValue_Int(value);
				break;
			}
		}
	}

	public int GetGameLastLoginServerId()
	{
		return LastLoginServerId;
	}

	public void Dispose()
	{
		// 设置只有几个字段，没有要释放的资源；保留当前的值
	}
}
