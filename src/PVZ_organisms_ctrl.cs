using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A plant (or monster) in a battle: its data, its name and hp, and its attack steps. The plant
/// models carry it too; everything it does in a battle is asked of it by BattleCtrl and
/// BattleManager, so a model shown as an icon (isIco) takes no part.
/// </summary>
public class PVZ_organisms_ctrl : pvz_monobase
{
	public bool isIco;
	public UILabel nameLabel;
	public UILabel hpLabel;
	/// <summary>
	/// Seconds of game time one attack step takes; the last turn is held twice as long, so its
	/// blow is seen before the result.
	/// </summary>
	public float attackTime = 0.3f;

	private OrganismsInfo orgInfo;

	public OrganismsInfo GetOrgInfo()
	{
		return orgInfo;
	}

	/// <summary>
	/// Shows the name (in the quality's colour) with the grade, and the hp.
	/// </summary>
	public void InitOrganism(OrganismsInfo org, string orgName)
	{
		orgInfo = org;
		nameLabel.text = orgName + " Lv." + org.Grade;
		nameLabel.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(org.QualityId);
		SetHp(org.Hp);
	}

	public void SetHp(string hp)
	{
		orgInfo.Hp = hp;
		hpLabel.text = hp + "/" + orgInfo.HpMax;
	}

	/// <summary>
	/// Plays one step of the report: each target shows what it lost ("Miss" when nothing) and
	/// takes the step's hp; onFinish runs the next step once the attack's time has passed.
	/// </summary>
	public void StartAttack(bool isLastTurn, plant_state state, BattleReportInfo process, Action onFinish)
	{
		BattleManager battle = GameManager.GetInstance().BattleManager;
		foreach (DefenderInfoData defender in process.defenders)
		{
			PVZ_organisms_ctrl target = process.assailant.type == "assailant"
				? battle.GetDefendersOrganismControlByOrgId(defender.id)
				: battle.GetAssailantsOrganismControlByOrgId(defender.id);
			decimal lost = decimal.Parse(target.orgInfo.Hp) - decimal.Parse(defender.hp);
			battle.CreateHitText(target, lost > 0 ? "-" + lost : "Miss", false);
			target.SetHp(defender.hp);
		}
		StartCoroutine(FinishAttack(isLastTurn ? attackTime * 2 : attackTime, onFinish));
	}

	private IEnumerator FinishAttack(float seconds, Action onFinish)
	{
		yield return new WaitForSeconds(seconds);
		onFinish();
	}
}
