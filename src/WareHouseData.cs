/*
 * Plain classes with public fields describing a warehouse: WareHouseData holds tools, a list of
 * WareHouseOrg entries and grid counts, and each WareHouseOrg combines stats, skill text and
 * soul/talent data. Most fields, stat values included, are strings.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class WareHouseOrgInfo{

	public string id;
	public string pid;
	public string attack;
	public string miss;
	public string speed;
	public string hp;
	public string hpMax;
	public string grade;
	public string experience;
	public string maxExperience;
	public string minExperience;
	public string precision;
	public string qualityId;
	/// <summary>
	/// gradenId and pullulation are the only int fields in this class.
	/// </summary>
	public int  gradenId;
	public int pullulation;
	//查看阵型用到的参数
	public string compSpeed;
	public string compHp;
	public string compAttack;
	public string compPrecision;
	public string compMiss;
	//战斗力
	public string fightPower; 

	public WareHouseOrgInfo(){}

}

public class WareHouseSoulTalent{
	//魂力
	public string soulHp;
	public string soulMiss;
	public string soulAttack;
	public string soulPrecision;
	public string soulSpeed;
	/// <summary>
	/// The talent fields cover the same five stats as the soul fields above.
	/// </summary>
	public string talentHp;
	public string talentMiss;
	public string talentAttack;
	public string talentPrecision;
	public string talentSpeed;
	//灵魂使用数量
	public int soul;
	//天赋信息
	public List<WareHouseTalentLevel> talentLevels;


	public WareHouseSoulTalent(){}
}

public class WareHouseTalentLevel{
	public string id;
	public string level;
	public WareHouseTalentLevel(){}
}

public class WareHouseOrg
{
	public WareHouseOrgInfo orgInfo;
	public string skillInfo;
	public WareHouseSoulTalent soulTalentInfo;
	public WareHouseOrg(){}
}

public class WareHouseData : NetExcepitonData
{
	public string tools;
	public List<WareHouseOrg> organisms;
	public string orgInArena;
	public string orgInTerritory;
	public string orgInServerbattle;
	/// <summary>
	/// The organism and tool grid counts are ints, unlike the string fields above.
	/// </summary>
	public int orgGridNum;
	public int toolGridNum;
}
