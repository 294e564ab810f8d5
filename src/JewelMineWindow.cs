using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The gem mine window: the gate's level, the attempts left and those that can still be bought,
/// the living zombies with their hp and the clear reward. A zombie's click beats it: the rewards
/// go to the reward window and the warehouse, a level-up shows the clear reward, and the gate is
/// fetched again so the window shows it as the server holds it.
/// </summary>
public class JewelMineWindow : NGUI_windowBase
{
	public UILabel LevelLabel;
	public UILabel CountLabel;
	public UILabel CanBuyLabel;
	public UIGrid ZombieGrid;
	/// <summary>
	/// One zombie: a button (its sprite named after the picture) with an Hp label child.
	/// </summary>
	public GameObject ZombieTemplate;
	public JewelMinePassLevelRewardTips PassLevelRewardTips;

	private JewelMineControl control;
	private JewelMineGateInfo gateInfo;

	public void SetJewelMineGateInfor(JewelMineControl control, NetRequestNode node)
	{
		this.control = control;
		control.HideMainWindow();
		gateInfo = JsonMapper.ToObject<JewelMineGateInfo>(node.FormatResultText);
		LevelLabel.text = gateInfo.level.ToString();
		ShowCount();
		NGUIManager.ClearUIGrid(ZombieGrid);
		foreach (JewelMineZombiesInfo zombie in gateInfo.zombies)
		{
			if (zombie.hp > 0)
			{
				GameObject each = NGUITools.AddChild(ZombieGrid.gameObject, ZombieTemplate);
				each.name = "Zombie" + zombie.pos;
				each.SetActive(true);
				each.GetComponent<UISprite>().spriteName = "zombie_" + zombie.picid;
				each.transform.FindChild("Hp").GetComponent<UILabel>().text = zombie.hp + "/" + zombie.maxHp;
			}
		}
		ZombieGrid.repositionNow = true;
		PassLevelRewardTips.SetJewelMinePassGateRewardTips(gateInfo.levelReward);
	}

	private void ShowCount()
	{
		CountLabel.text = gateInfo.count.ToString();
		CanBuyLabel.text = gateInfo.canBuyCount.ToString();
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
		if (gameObjName == "CloseButton")
		{
			control.OpenMainWindow();
			HideWindow(true);
		}
		else if (gameObjName == "BuyCountButton")
		{
			control.RequestAddBeatCount(1, OnBuyBeatCount);
		}
		else
		{
			JewelMineZombiesInfo zombie = gateInfo.zombies.Find(z => "Zombie" + z.pos == gameObjName);
			if (zombie != null)
			{
				control.RequestBeatZombieInfo(zombie.id, OnBeatZombie);
			}
		}
	}

	private void OnBeatZombie(object obj)
	{
		JewelMineZombieBeatInfo beatInfo = JsonMapper.ToObject<JewelMineZombieBeatInfo>((obj as NetRequestNode).FormatResultText);
		List<RewardToolInfo> rewards = new List<RewardToolInfo>(beatInfo.beatReward);
		if (beatInfo.isFirst == 1)
		{
			rewards.AddRange(beatInfo.firstReward);
		}
		AddTools(rewards);
		GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow").InitRewadWindow(rewards, null, false);
		if (beatInfo.isLevelUp == 1)
		{
			AddTools(beatInfo.upReward);
			GameManager.GetInstance().NGUIManager.OpenWindow<JewelMinePassLevelWindow>("JewelMinePassLevelWindow").InitPassLevelWindow(beatInfo.upReward);
		}
		control.RequestGetGateInfo(false, delegate(object node) { SetJewelMineGateInfor(control, node as NetRequestNode); });
	}

	private void AddTools(List<RewardToolInfo> rewards)
	{
		foreach (RewardToolInfo reward in rewards)
		{
			GameManager.GetInstance().WareHouseManager.AddTool(reward.id, reward.amount);
		}
	}

	/// <summary>
	/// The reply: count (attempts now), canBuyCount and balance (the gold paper left).
	/// </summary>
	private void OnBuyBeatCount(object obj)
	{
		JSONObject data = (obj as NetRequestNode).JsonData;
		gateInfo.count = (int)data["count"].Number;
		gateInfo.canBuyCount = (int)data["canBuyCount"].Number;
		GameManager.GetInstance().PlayerManager.playerInfo.RMB_count = (int)data["balance"].Number;
		ShowCount();
	}
}
