using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Control of the battle window: builds the fighters from a report, plays the start, shows the
/// hit texts and the result, and closes the battle.
/// </summary>
public class BattleCtrl : ControlBase
{
	public override string GetControlName()
	{
		return typeof(BattleCtrl).ToString();
	}

	public BattleTitle battleTitleWin;

	private BattleWindow battleWin;
	private Action battleOverHandle;

	public GameObject GetBattleRoot()
	{
		return battleWin != null ? battleWin.battleRoot : null;
	}

	/// <summary>
	/// Opens the battle window with one fighter per assailant (left) and defender (right), each
	/// added to BattleManager; a boss fight's defenders are drawn bossSize times larger.
	/// </summary>
	public void InitBattleWindow(BattleFightReport report, BattleType type, bool isBossFight, float bossSize)
	{
		OpenWindow();
		battleWin = GameManager.GetInstance().NGUIManager.OpenWindow<BattleWindow>("BattleWindow");
		battleTitleWin = battleWin.title;
		battleWin.resultPanel.SetActive(false);
		battleWin.skipButton.SetActive(true);
		BattleManager battle = GameManager.GetInstance().BattleManager;
		for (int i = 0; i < report.assailants.Count; i++)
		{
			battle.AddAssailantsOrganismControl(CreateFighter(report.assailants[i], "Assailant", -250f, i, 1f));
		}
		for (int i = 0; i < report.defenders.Count; i++)
		{
			battle.AddDefendersOrganismControl(CreateFighter(report.defenders[i], "Defender", 250f, i, isBossFight ? bossSize : 1f));
		}
	}

	private PVZ_organisms_ctrl CreateFighter(BattleSideOrgInfo side, string prefix, float x, int index, float scale)
	{
		GameObject fighter = NGUITools.AddChild(battleWin.battleRoot, battleWin.fighterTemplate);
		fighter.name = prefix + side.id;
		fighter.SetActive(true);
		fighter.transform.localPosition = new Vector3(x, 150f - 110f * index, 0f);
		fighter.transform.localScale = new Vector3(scale, scale, 1f);
		OrganismsInfo org = new OrganismsInfo();
		org.Id = side.id;
		org.Pid = side.pid;
		org.QualityId = side.qualityId;
		org.Grade = side.grade;
		org.Hp = side.hp;
		org.HpMax = side.hpMax;
		PVZ_organisms_ctrl ctrl = fighter.GetComponent<PVZ_organisms_ctrl>();
		ctrl.InitOrganism(org, side.pid > 0 ? org.GetOrganismBaseInfo().Name : side.name);
		return ctrl;
	}

	/// <summary>
	/// For a replay: the old fighters and result rows go and the window is built again from the
	/// report.
	/// </summary>
	public void ResetBattleWindow(BattleFightReport report, BattleType type, bool isBossFight, float bossSize)
	{
		List<Transform> children = new List<Transform>();
		foreach (GameObject parent in new GameObject[] { battleWin.battleRoot, battleWin.rewardGrid.gameObject, battleWin.plantGrid.gameObject })
		{
			foreach (Transform child in parent.transform)
			{
				children.Add(child);
			}
		}
		foreach (Transform child in children)
		{
			child.parent = null;
			GameObject.Destroy(child.gameObject);
		}
		InitBattleWindow(report, type, isBossFight, bossSize);
	}

	/// <summary>
	/// Shows "Fight!" for half a second, then onFinish starts the steps.
	/// </summary>
	public void PlayBattleStartAnimation(Action onFinish)
	{
		battleTitleWin.UpdateHuiHe(0, GameManager.GetInstance().BattleManager.totalCount);
		battleWin.StartCoroutine(StartAnimation(onFinish));
	}

	private IEnumerator StartAnimation(Action onFinish)
	{
		battleWin.fightLabel.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		battleWin.fightLabel.SetActive(false);
		onFinish();
	}

	/// <summary>
	/// Shows the result: win or loss, the rewards (added to the warehouse) and the plants' state
	/// after the battle. Lost PVE battles in a row, two dead plants and a lost territory battle
	/// open the growth shop's offers. onBattleOver runs when the result is closed.
	/// </summary>
	public void BattleEndHandle(bool isSkipBattle, bool isVisitMode, object reportData, BattleType type, OrganismInfoListNetData orgsInfo, BattleRewardData rewards, Action onBattleOver)
	{
		battleOverHandle = onBattleOver;
		bool isWin = GetReport(reportData).is_winning == 1;
		battleWin.fightLabel.SetActive(false);
		battleWin.skipButton.SetActive(false);
		battleWin.resultPanel.SetActive(true);
		battleWin.winLabel.SetActive(isWin);
		battleWin.loseLabel.SetActive(!isWin);
		if (rewards != null)
		{
			foreach (RewardToolInfo tool in rewards.tools)
			{
				battleWin.AddRow(battleWin.rewardGrid, "Reward" + tool.id, GameManager.GetInstance().ToolManager.GetToolInfoByID(tool.id).ToolName, "x" + tool.amount);
				GameManager.GetInstance().WareHouseManager.AddTool(tool.id, tool.amount);
			}
		}
		if (orgsInfo != null)
		{
			foreach (WareHouseOrgInfo org in orgsInfo.orgs)
			{
				string orgName = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(UnityUtilty.ConvertData<int>(org.pid)).Name;
				battleWin.AddRow(battleWin.plantGrid, "Org" + org.id, orgName + " Lv." + org.grade, org.hp + "/" + org.hpMax);
			}
		}

		BattleManager battle = GameManager.GetInstance().BattleManager;
		GrowUpStoreWindowControl shop = GameManager.GetInstance().UIControlManager.GetControl<GrowUpStoreWindowControl>() as GrowUpStoreWindowControl;
		if (battle.PveBattleFailTimes >= 2)
		{
			shop.TriggerEvent(GrowUpStoreEventType.BattleBackFailTwoTimes);
		}
		if (battle.IsDeadMoreThanTwoPlants)
		{
			shop.TriggerEvent(GrowUpStoreEventType.TwoDeadPlant);
		}
		if (type == BattleType.LingDi && !isWin)
		{
			shop.TriggerEvent(GrowUpStoreEventType.BattleBackTerritory);
		}
	}

	/// <summary>
	/// The report inside the reply of a territory, gem dungeon or cross-server final battle.
	/// </summary>
	private static BattleFightReport GetReport(object reportData)
	{
		if (reportData is BattleFightReportInTerritory)
		{
			return ((BattleFightReportInTerritory)reportData).fight;
		}
		if (reportData is StoneDungeonsCaveFightLog)
		{
			return ((StoneDungeonsCaveFightLog)reportData).fightLog;
		}
		if (reportData is finalFightLog)
		{
			return ((finalFightLog)reportData).fightLog;
		}
		return reportData as BattleFightReport;
	}

	/// <summary>
	/// The result's CloseButton: closes the window, runs the over-handler and clears the battle.
	/// </summary>
	public void CloseBattleWindow()
	{
		CloseWindow();
		battleWin.HideWindow(true);
		if (battleOverHandle != null)
		{
			battleOverHandle();
		}
		GameManager.GetInstance().BattleManager.CleanAllBattleData();
	}

	/// <summary>
	/// A floating text over the fighter; isFear draws it in the fear state's colour.
	/// </summary>
	public PVZ_hitTextCtrl CreateHitText(PVZ_organisms_ctrl org, string text, bool isFear)
	{
		PVZ_hitTextCtrl hitText = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("hitNumLabel").GetComponent<PVZ_hitTextCtrl>();
		hitText.transform.parent = org.transform;
		hitText.transform.localPosition = new Vector3(0f, 60f, -20f);
		hitText.transform.localScale = Vector3.one;
		hitText.duration = 0.8f;
		hitText.ShowNum(text, 0);
		if (isFear)
		{
			hitText.label.color = new Color(0.6f, 0.3f, 1f, 1f);
		}
		return hitText;
	}
}
