/*
 * Holds the configured data of one tool, with values set only by the twelve-argument constructor
 * and exposed through getters. ToolTypeName maps the numeric type to a localized category name
 * through GameManager's LanguageManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToolInfo
{
	//默认构造
	public ToolInfo()
	{
	}
	
	//组合构造
	public ToolInfo(int id, string name, int type, int sellPrice, string useCondition, string useResult, string describe, string rare, int imgId,
	                List<int> getWay, string lotteryName, int toolAttrbute)
	{
		this.id=id;
		this.name=name;
		this.type=type;
		this.sellPrice = sellPrice;
		this.useCondition=useCondition;
		this.useResult=useResult;	
		this.describe=describe;	
		this.rare=rare;
		this.imgId=imgId;
		this.getWay=getWay;
		this.lotteryName=lotteryName;
		this.toolAttrbute=toolAttrbute;
	}

	//道具id
	private int id;
	public int Toolid
	{
		get{return id;}
	}
	
	//道具名称
	private string name;
	public string ToolName
	{
		get{return name;}
	}

	//道具属性
	private int toolAttrbute;
	public int ToolAttrbute
	{
		get{return toolAttrbute;}
	}

	//道具类型
	private int type;
	public int ToolType
	{
		get{return type;}
	}
	
	//道具图片
	private int imgId;
	public int ToolImgId
	{
		get{return imgId;}
	}
	
	//相关获得方式
	private List<int> getWay;
	public List<int> ToolGetWays
	{
		get{return getWay;}
	}
	
	//类型名称（不再记录到info中）
	public string ToolTypeName
	{
		get
		{
			// Types map to language keys by value or range. For example, 12 gives "@toolType007"
			// and 26 gives "@toolType008". Types with no match, such as 2, 8–10, 17–23, 32, above
			// 35 or negative, fall to "@toolType011".
			if(type == 1) 
				return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType001");
			if(type == 3) 
				return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType002");
			if(type == 4) 
				return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType003");
			if(type == 5) 
				return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType004");
			if(type == 6) 
				return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType005");
			if(type == 6) 
				return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType005");
			if(type == 7) 
				return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType006");
			if(type >= 11 && type <= 16) 
				return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType007");
			if(type >= 24 && type <= 26)
				return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType008");
			if(type >= 27 && type <= 31) 
				return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType009");
			if(type >= 33 && type <= 35) 
				return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType010");
			return GameManager.GetInstance().LanguageManager.GetLanguageByName("@toolType011");
		}
	}
	
	
	//出售价格
	private int sellPrice;
	public int ToolSellPrice
	{
		get{return sellPrice;}
	}
	
	//使用条件
	private string useCondition;
	public string ToolUseCondition
	{
		get{return useCondition;}
	}
	
	//使用结果
	private string useResult;
	public string ToolUseResult
	{
		get{return useResult;}
	}
	
	//道具描述
	private string describe;
	public string ToolDescribe
	{
		get{return describe;}
	}
	
	//道具稀有度
	private string rare;
	public string ToolRare
	{
		get{return rare;}
	}
	//抽奖活动名称
	private string lotteryName;
	public string ToolLotteryName
	{
		get{return lotteryName;}
	}
}
