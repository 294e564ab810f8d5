using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Control of the choose-plant window before a battle.
/// </summary>
public class ChoosePlantCtrl : ControlBase
{
	public override string GetControlName()
	{
		return typeof(ChoosePlantCtrl).ToString();
	}

	public void InitChoosePlantWindowForBattle(BattleType type, List<MonsterInfo> monsters, StoneFuBenInfo stoneFuBen, string url, Hashtable postData)
	{
		throw new NotImplementedException();
	}
}
