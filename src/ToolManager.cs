/*
 * Loads the tool config and the tool get-way config, then serves tool lookups, get-way lists and
 * icon textures. Lookups depend on Initialize having run. Dispose disposes both configs but keeps
 * the objects, so a later Initialize reuses and reloads them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ToolManager: IDisposable, ManagerInterface 
{
	private ToolConfig toolConfig;
	private ToolGetWayConfig toolGetWayConfig;
	
	public void Initialize()
	{
		LoadToolConfig();
		LoadToolGetWayConfig();
	}
	
	//清理数据
	public void Dispose()
	{
		CleanData();
	}
	
	//装载配置文件：道具基本配置
	private void LoadToolConfig()
	{
		if(toolConfig==null)
		{
			toolConfig = new ToolConfig();
		}
		toolConfig.LoadConfig();
	}
	
	//装载配置文件：道具跳转配置
	private void LoadToolGetWayConfig()
	{
		if(toolGetWayConfig==null)
		{
			toolGetWayConfig = new ToolGetWayConfig();
		}
		toolGetWayConfig.LoadConfig();
	}
	
	//根据传入出入的info对象中的道具跳转集合，转换为实际存在的对象集合
	public List<ToolGetWaysInfo> GetToolGetWayInfo(ToolInfo tool)
	{
		// Starts as an empty list, so a null tool, or a tool with no get-ways, yields an empty
		// list and not null.
		List<ToolGetWaysInfo> getWayInfoList=new List<ToolGetWaysInfo>();
		if(tool!=null&&tool.ToolGetWays!=null&&tool.ToolGetWays.Count>0)
		{
			if(getWayInfoList==null)
			{
				Debug.LogError("getWayInfoList is null+++++");
			}
			if(toolGetWayConfig==null)
			{
				Debug.LogError("toolGetWayConfig is null");
			}
			if(toolGetWayConfig.GetToolWayInfoListById(tool.ToolGetWays)==null)
			{
				Debug.LogError("toolGetWayConfig.GetToolWayInfoListById(tool.ToolGetWays) is null");
			}
			// The config's result is returned as is and may be null; the checks above only log.
			getWayInfoList = toolGetWayConfig.GetToolWayInfoListById(tool.ToolGetWays);
		}
		return getWayInfoList;
	}
	
	//根据跳转id获取其信息
	public ToolGetWaysInfo GetToolAccessById(int accessId)
	{
		return toolGetWayConfig.GetToolWayInfoById(accessId);
	}
	
	//返回所有工具的信息
	public Dictionary<int, ToolInfo> GetAllToolInfo()
	{
		// Returns null when the config has not been created.
		if(toolConfig!=null)
		{
			return toolConfig.ReturnAllToolInfo();
		}
		return null;
	}
	
	//清理数据
	private void CleanData()
	{
		if(toolConfig!=null)
		{
			toolConfig.Dispose();
		}
		if(toolGetWayConfig!=null)
		{
			toolGetWayConfig.Dispose();
		}
	}
	
	//根据道具ID获取道具信息
	public ToolInfo GetToolInfoByID(int id)
	{
		if(toolConfig!=null)
		{
			return toolConfig.GetToolInfoById(id);
		}
		return null;
	}
	
	//根据道具信息获取道具图片
	public Texture2D GetIconByToolInfo(ToolInfo tool)
	{
		if(tool!=null)
		{
			return GetIconByImgID(tool.ToolImgId);
		}
		return null;
	}
	
	//根据道具id获取道具图片
	public Texture2D GetIconByToolID(int id)
	{
		ToolInfo tool=GetToolInfoByID(id);
		if(tool!=null)
		{
			return GetIconByImgID(tool.ToolImgId);
		}
		return null;
	}
	
	//根据道具图片ID获取道具图片
	public Texture2D GetIconByImgID(int id)
	{
		// Icons load from Resources by image ID. A missing asset, or one that is not a Texture2D,
		// gives null through the as cast.
		return Resources.Load ( "PVZ/Texture/tool_ico/" + id) as Texture2D;
	}
}
