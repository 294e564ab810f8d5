using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Control of the battle window.
/// </summary>
public class BattleCtrl : ControlBase
{
	public override string GetControlName()
	{
		return typeof(BattleCtrl).ToString();
	}

	public BattleTitle battleTitleWin;

	public GameObject GetBattleRoot()
	{
		throw new NotImplementedException();
	}

	public void InitBattleWindow(BattleFightReport report, BattleType type, bool isBossFight, float bossSize)
	{
		throw new NotImplementedException();
	}

	public void ResetBattleWindow(BattleFightReport report, BattleType type, bool isBossFight, float bossSize)
	{
		throw new NotImplementedException();
	}

	public void PlayBattleStartAnimation(Action onFinish)
	{
		throw new NotImplementedException();
	}

	public void BattleEndHandle(bool isSkipBattle, bool isVisitMode, object reportData, BattleType type, OrganismInfoListNetData orgsInfo, BattleRewardData rewards, Action onBattleOver)
	{
		throw new NotImplementedException();
	}

	public PVZ_hitTextCtrl CreateHitText(PVZ_organisms_ctrl org, string text, bool isFear)
	{
		throw new NotImplementedException();
	}
}
