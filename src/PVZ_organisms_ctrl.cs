using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plant's model: its data and its attack steps in a battle.
/// </summary>
public class PVZ_organisms_ctrl : pvz_monobase
{
	public bool isIco;

	public OrganismsInfo GetOrgInfo()
	{
		throw new NotImplementedException();
	}

	public void StartAttack(bool isLastTurn, plant_state state, BattleReportInfo process, Action onFinish)
	{
		throw new NotImplementedException();
	}
}
