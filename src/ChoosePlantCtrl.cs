using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Control of the choose-plant window before a battle: the player picks warehouse plants, and
/// the battle starts with their ids added to the battle's post data.
/// </summary>
public class ChoosePlantCtrl : ControlBase
{
	public override string GetControlName()
	{
		return typeof(ChoosePlantCtrl).ToString();
	}

	private ChoosePlantWindow chooseWin;
	private BattleType battleType;
	private string battleUrl;
	private Hashtable battleHash;

	public override void OpenWindow()
	{
		base.OpenWindow();
		chooseWin = GameManager.GetInstance().NGUIManager.OpenWindow<ChoosePlantWindow>("ChoosePlantWindow");
	}

	public void InitChoosePlantWindowForBattle(BattleType type, List<MonsterInfo> monsters, StoneFuBenInfo stoneFuBen, string url, Hashtable postData)
	{
		battleType = type;
		battleUrl = url;
		battleHash = postData;
		chooseWin.InitChoosePlantWindow(GameManager.GetInstance().WareHouseManager.GetOrganismList(), monsters);
	}

	/// <summary>
	/// Closes the window and asks for the battle with the chosen plants, sent as "orgs" ("a,b,c").
	/// </summary>
	public void StartBattle(List<int> orgIds)
	{
		Hashtable hash = new Hashtable(battleHash);
		hash["orgs"] = string.Join(",", orgIds);
		CloseWindow();
		chooseWin.HideWindow(true);
		GameManager.GetInstance().BattleManager.StartBattleDirect(battleType, battleUrl, hash);
	}
}
