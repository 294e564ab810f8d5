/*
 * Drives the game through TestGame and SceneRunner to check hunt battles end to end: choosing
 * plants, the timed replay of a report, the settlement, rewards, and the growth shop offers that
 * follow. Helpers build the click path to the plant choice and write small reports by hand,
 * tagging each step as assailant or defender so the round count can be traced. Battle starts a
 * report directly through the battle manager, while StartHunt goes through the UI and the test
 * server. The tests close each battle before starting the next.
 */
using System;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// A hunt battle: choosing the plants, the replay of the report, the settlement and its rules.
/// </summary>
public class BattleTests
{
	/// <summary>
	/// Warehouse → tools → Time Sand → its hunt way (Sunny Field) → FightButton.
	/// </summary>
	private static void OpenChoosePlant(TestGame game)
	{
		game.Click("WareHouseButton");
		game.Click("Tools");
		game.Click("Cell3");
		game.Click("Access1");
		game.Click("FightButton");
	}

	private static void StartHunt(TestGame game)
	{
		OpenChoosePlant(game);
		game.Click("Plant102");
		game.Click("Plant103");
		game.Click("StartButton");
	}

	private static JsonData ServerPlant(TestGame game, string id)
	{
		// Matches on the id string; a missing id returns null, so the caller's indexer then
		// throws.
		foreach (JsonData plant in game.Server.State["organisms"])
		{
			if ((string)plant["id"] == id)
			{
				return plant;
			}
		}
		return null;
	}

	/// <summary>
	/// A and D differ only in which side attacks; id is the attacker, target is the single defender
	/// hit, and hp is that defender's hp after the hit.
	/// </summary>
	private static string A(int id, int target, int hp)
	{
		return Step("assailant", id, target, hp);
	}

	private static string D(int id, int target, int hp)
	{
		return Step("defender", id, target, hp);
	}

	private static string Step(string side, int id, int target, int hp)
	{
		// The hp is written as a quoted string, like the report's own hp fields, and Report later
		// turns the single quotes into double quotes.
		return "{'assailant':{'id':" + id + ",'type':'" + side + "'},'defenders':[{'id':" + target + ",'hp':'" + hp + "'}]}";
	}

	/// <summary>
	/// Plants 101 and 102 against monsters 1 and 2.
	/// </summary>
	private static string Report(int win, params string[] steps)
	{
		// Passing win as 1 shows the Win panel and 0 the Lose panel, as the settlement tests
		// check.
		return ("{'assailants':[{'id':101,'pid':1,'grade':5,'hp':'300','hpMax':'300'},{'id':102,'pid':2,'grade':12,'hp':'650','hpMax':'720'}],"
			+ "'defenders':[{'id':1,'name':'Zombie','grade':3,'hp':'200','hpMax':'200'},{'id':2,'name':'Cone Zombie','grade':5,'hp':'320','hpMax':'320'}],"
			+ "'proceses':[" + string.Join(",", steps) + "],'is_winning':" + win + "}").Replace('\'', '"');
	}

	private static string[] Repeat(int times, params string[] steps)
	{
		// Cycles through the steps, so Repeat(2, a, d) gives a, d, a, d, and times 0 gives an
		// empty array.
		string[] all = new string[times * steps.Length];
		for (int i = 0; i < all.Length; i++)
		{
			all[i] = steps[i % steps.Length];
		}
		return all;
	}

	private static void Battle(BattleType type, string report)
	{
		GameManager.GetInstance().BattleManager.StartBattleDirect(type, report);
		// Running until idle lets the window and its first requests settle before a test starts
		// timing the replay.
		SceneRunner.RunUntilIdle();
	}

	/// <summary>
	/// The result's CloseButton (a growth shop offer may have opened above the battle).
	/// </summary>
	private static void CloseBattle()
	{
		SceneRunner.RunUntilIdle();
		// The button is found by path under BattleWindow because another window's CloseButton
		// could match a plain name search; Click must also report that it handled the tap.
		Assert.True(UICamera.Click(TestGame.Find("BattleWindow").transform.Find("Result/CloseButton").gameObject));
		SceneRunner.RunUntilIdle();
	}

	private static bool Over()
	{
		return GameManager.GetInstance().BattleManager.GetBattleIsOver();
	}

	private static string Round()
	{
		return TestGame.Text("BattleTitle", "Round");
	}

	[Fact]
	public void HuntOpensTheChoiceAndStartsTheBattleWithThePickedPlants()
	{
		using (TestGame game = new TestGame())
		{
			OpenChoosePlant(game);
			Assert.Equal("Zombie Lv.3, Cone Zombie Lv.5", TestGame.Text("ChoosePlantWindow", "EnemyLabel"));
			Assert.Equal("650/720", TestGame.Text("Plant102", "OrgHp"));
			// Assert.Same proves the button holds the warehouse's own organism object, not a copy.
			Assert.Same(game.Game.WareHouseManager.GetOrganismList()[2], TestGame.Find("Plant103").GetComponent<GridButton>().org);
			game.Press("Plant103", true);
			Assert.Equal("This plant takes several garden cells.", TestGame.Text("Plant103", "GridTips/Label"));
			game.Press("Plant103", false);
			Assert.Null(GameObject.Find("GridTips"));

			game.Click("Plant101");
			game.Click("Plant102");
			game.Click("Plant103");
			// A second click on Plant101 unpicks it, so only 102 and 103 enter the battle and
			// Assailant101 never appears.
			game.Click("Plant101");
			Assert.False(TestGame.Find("Plant101").transform.Find("Picked").gameObject.activeSelf);
			Assert.True(TestGame.Find("Plant102").transform.Find("Picked").gameObject.activeSelf);
			game.Click("StartButton");

			Assert.Null(GameObject.Find("ChoosePlantWindow"));
			Assert.Equal("Sun Bloom Lv.12", TestGame.Text("Assailant102", "Name"));
			Assert.Equal("1100/1100", TestGame.Text("Assailant103", "Hp"));
			Assert.Null(GameObject.Find("Assailant101"));
			Assert.Equal("320/320", TestGame.Text("Defender2", "Hp"));
			// After the start, the server's hunt_count and the title label agree.
			Assert.Equal(17, (int)game.Server.Player["hunt_count"]);
			Assert.Equal("17/30", TestGame.Text("titleWindow", "ChallengeNumLabel"));
		}
	}

	[Fact]
	public void ReplayShowsEachStepUpToTheLastRound()
	{
		using (TestGame game = new TestGame())
		{
			StartHunt(game);
			SceneRunner.RunSeconds(0.6f);
			Assert.NotNull(GameObject.Find("hitNumLabel"));
			SceneRunner.RunSeconds(30f);

			int total = game.Game.BattleManager.totalCount;
			Assert.True(total > 1);
			Assert.Equal(total + " / " + total, Round());
			// The replay's last hp for plant 103 must equal what the server saved for it.
			Assert.Equal((string)ServerPlant(game, "103")["hp"] + "/1100", TestGame.Text("Assailant103", "Hp"));
			Assert.Equal("0/200", TestGame.Text("Defender1", "Hp"));
			Assert.Equal("0/320", TestGame.Text("Defender2", "Hp"));
		}
	}

	[Fact]
	public void WinSettlesWithItsRewardOnceAndTheWarehouseShowsTheNewHp()
	{
		using (TestGame game = new TestGame())
		{
			int over = 0;
			game.Game.BattleManager.OnBattleOverEvent = () => over++;
			StartHunt(game);
			SceneRunner.RunSeconds(30f);
			string hp = (string)ServerPlant(game, "103")["hp"];
			Assert.NotEqual("1100", hp);

			Assert.True(TestGame.Find("Win").activeSelf);
			Assert.Equal("Time Sand", TestGame.Text("Reward1", "RowName"));
			Assert.Equal("x2", TestGame.Text("Reward1", "RowValue"));
			Assert.Equal(hp + "/1100", TestGame.Text("Org103", "RowValue"));
			Assert.Equal(7, game.Server.ToolAmount(1));
			Assert.Equal(7, game.Game.WareHouseManager.GetMyToolInfoByIDfromWareHouse(1).ToolAmount);
			Assert.Equal(hp, game.Game.WareHouseManager.GetOrganismList()[2].Hp);

			// The first CloseButton closes the battle window, raises the over event once, and
			// resets totalCount to 0.
			game.Click("CloseButton");
			Assert.Null(GameObject.Find("BattleWindow"));
			Assert.Equal(1, over);
			Assert.Equal(0, game.Game.BattleManager.totalCount);

			bool refused = false;
			// After settlement, a second reward request goes to the refusal callback and leaves
			// the tool amount at 7.
			game.Game.BattleManager.RequestBattleReward(null, o => refused = true);
			SceneRunner.RunUntilIdle();
			Assert.True(refused);
			Assert.Equal(7, game.Server.ToolAmount(1));

			game.Click("CloseButton");
			game.Click("WareHouseButton");
			// The warehouse bar is filled to hp / 1100 within three places, so for example 880 hp
			// gives 0.8.
			Assert.Equal(float.Parse(hp) / 1100f, TestGame.Find("Cell2").GetComponent<WareHouseContentButton>().HPBar.fillAmount, 3);
		}
	}

	[Fact]
	public void RoundCountLastTurnAndThePveCut()
	{
		using (TestGame game = new TestGame())
		{
			// Sides a a d a d d: 3 changes, 3 / 2 + 1 = 2 rounds.
			Battle(BattleType.Myhunt, Report(0, A(101, 1, 150), A(102, 1, 100), D(1, 101, 280), A(101, 1, 50), D(1, 101, 260), D(2, 102, 600)));
			// The trace in the comment above gives the 2 rounds checked here.
			Assert.Equal(2, game.Game.BattleManager.totalCount);
			SceneRunner.RunSeconds(0.6f);
			Assert.Equal("1 / 2", Round());
			// Both opening hits on monster 1 take 50 (200 to 150, then 150 to 100), so the label
			// reads -50 whichever step is showing.
			Assert.Equal("-50", TestGame.Text("Defender1", "hitNumLabel/Label"));
			// The last step (at 2 s) is held 0.6 s instead of 0.3 s before the settlement.
			SceneRunner.RunSeconds(1.85f);
			Assert.Equal("2 / 2", Round());
			Assert.Equal("600/720", TestGame.Text("Assailant102", "Hp"));
			// At 2.45 s the 0.6 s hold after the 2 s step, which ends at 2.6 s, is still running;
			// 0.35 s more passes it.
			Assert.False(Over());
			SceneRunner.RunSeconds(0.35f);
			Assert.True(Over());
			CloseBattle();

			// 20 rounds: a hunt settles at once, a territory battle is played.
			string[] steps = Repeat(20, A(101, 1, 150), D(1, 101, 250));
			Battle(BattleType.Myhunt, Report(0, steps));
			SceneRunner.RunSeconds(0.6f);
			Assert.True(Over());
			// The hunt settles before any step shows, so monster 1 keeps its full 200, while the
			// territory battle already shows the first hit at 150.
			Assert.Equal("200/200", TestGame.Text("Defender1", "Hp"));
			CloseBattle();
			// A territory report is wrapped in a "fight" object.
			Battle(BattleType.LingDi, "{\"fight\":" + Report(0, steps) + "}");
			SceneRunner.RunSeconds(0.6f);
			Assert.False(Over());
			Assert.Equal("150/200", TestGame.Text("Defender1", "Hp"));
		}
	}

	[Fact]
	public void NextBattleCountsItsRoundsFromOne()
	{
		using (TestGame game = new TestGame())
		{
			// The first battle ends on the defenders' side, the next one starts on the assailants'.
			for (int i = 0; i < 2; i++)
			{
				Battle(BattleType.Myhunt, Report(0, A(101, 1, 150), D(1, 101, 250)));
				SceneRunner.RunSeconds(3f);
				// Sides a, d give one change, so 1 / 2 + 1 = 1 round; each battle reading 1 / 1
				// shows that nothing carries over from the first.
				Assert.Equal("1 / 1", Round());
				CloseBattle();
			}
		}
	}

	[Fact]
	public void ReplayPlaysFromRoundOneAndRewardsOnce()
	{
		using (TestGame game = new TestGame())
		{
			string ids = null;
			// Keeps the org_ids of the latest UpdateBattleOrgInfo reply and leaves ids unchanged
			// for every other reply.
			game.Game.NetWorkManager.AddNetMessageReceiveEvent((node, state) => ids = node.ID == (int)NetDefine.UpdateBattleOrgInfo ? (string)node.postData["org_ids"] : ids);
			StartHunt(game);
			SceneRunner.RunSeconds(30f);
			int total = game.Game.BattleManager.totalCount;
			game.Click("ReplayButton");
			SceneRunner.RunSeconds(0.6f);
			Assert.Equal("1 / " + total, Round());
			SceneRunner.RunSeconds(30f);

			Assert.Equal(total + " / " + total, Round());
			Assert.True(TestGame.Find("Win").activeSelf);
			// The replay lists both plants but no rewards, and the tool amount stays at 7, so the
			// reward was not paid twice.
			Assert.Equal(0, TestGame.Find("Rewards").transform.childCount);
			Assert.Equal(2, TestGame.Find("Plants").transform.childCount);
			Assert.Equal("102,103", ids);
			Assert.Equal(7, game.Server.ToolAmount(1));
			Assert.Equal(7, game.Game.WareHouseManager.GetMyToolInfoByIDfromWareHouse(1).ToolAmount);
		}
	}

	[Fact]
	public void ReportThatFailsToParseShowsNoWindow()
	{
		using (TestGame game = new TestGame())
		{
			bool started = false;
			game.Game.BattleManager.OnStartBattleEvent = o => started = true;
			// An HTML body instead of JSON gives no window, and OnStartBattleEvent is never
			// raised.
			Battle(BattleType.Myhunt, "<html>Bad Gateway</html>");
			Assert.Null(GameObject.Find("BattleWindow"));
			Assert.False(started);
		}
	}

	[Fact]
	public void VisitModeSettlesWithoutPlantOrRewardRequests()
	{
		using (TestGame game = new TestGame())
		{
			int replies = 0;
			game.Game.NetWorkManager.AddNetMessageReceiveEvent((node, state) => replies++);
			// With is_new set to 1, this hunt settles without plant rows (no Org101); across both
			// battles no network reply arrives at all.
			game.Player.is_new = 1;
			Battle(BattleType.Myhunt, Report(1, A(101, 1, 0), A(102, 2, 0)));
			SceneRunner.RunSeconds(3f);
			Assert.True(TestGame.Find("Win").activeSelf);
			Assert.Null(GameObject.Find("Org101"));
			CloseBattle();

			game.Player.is_new = 0;
			// A cross-server final wraps its report in "fightLog", and a loss there leaves
			// PveBattleFailTimes at 0.
			Battle(BattleType.SpanServerFinal, "{\"fightLog\":" + Report(0, D(1, 101, 0)) + "}");
			SceneRunner.RunSeconds(3f);
			Assert.True(TestGame.Find("Lose").activeSelf);
			Assert.Equal(0, replies);
			Assert.Equal(0, game.Game.BattleManager.PveBattleFailTimes);
		}
	}

	[Fact]
	public void SkipClearsTheFieldAndSettlesOnce()
	{
		using (TestGame game = new TestGame())
		{
			int updates = 0;
			game.Game.NetWorkManager.AddNetMessageReceiveEvent((node, state) => updates += node.ID == (int)NetDefine.UpdateBattleOrgInfo ? 1 : 0);
			Battle(BattleType.Myhunt, Report(0, Repeat(10, A(101, 1, 150), D(1, 101, 250))));
			SceneRunner.RunSeconds(0.6f);
			GameObject skip = TestGame.Find("SkipButton");
			// Two clicks on skip must still produce only one UpdateBattleOrgInfo reply and leave
			// BattleRoot empty.
			UICamera.Click(skip);
			UICamera.Click(skip);
			SceneRunner.RunUntilIdle();
			SceneRunner.RunSeconds(2f);
			Assert.Equal(0, TestGame.Find("BattleRoot").transform.childCount);
			Assert.True(TestGame.Find("Lose").activeSelf);
			Assert.Equal(1, updates);
		}
	}

	[Fact]
	public void LossesAndDeadPlantsOpenTheGrowthShopOffers()
	{
		using (TestGame game = new TestGame())
		{
			// Bit gid of gu_state marks an unlocked offer; shift binds tighter than &, so gid 3
			// tests gu_state & 8.
			Func<int, bool> unlocked = gid => (game.Player.gu_state & 1 << gid) != 0;
			// Both plants die, the second in the last step.
			Battle(BattleType.Myhunt, Report(0, A(101, 1, 150), D(1, 101, 0), D(2, 102, 0)));
			SceneRunner.RunSeconds(3f);
			// Both plants end at hp 0, which sets IsDeadMoreThanTwoPlants and unlocks the
			// TwoDeadPlant offer, but not the offer for two failed battles.
			Assert.True(game.Game.BattleManager.IsDeadMoreThanTwoPlants);
			Assert.True(unlocked((int)GrowUpStoreEventType.TwoDeadPlant));
			Assert.False(unlocked((int)GrowUpStoreEventType.BattleBackFailTwoTimes));
			CloseBattle();

			Battle(BattleType.Myhunt, Report(0, A(101, 1, 150), D(1, 101, 0)));
			SceneRunner.RunSeconds(3f);
			// The second hunt loss raises PveBattleFailTimes to 2 and unlocks the
			// BattleBackFailTwoTimes offer.
			Assert.Equal(2, game.Game.BattleManager.PveBattleFailTimes);
			Assert.True(unlocked((int)GrowUpStoreEventType.BattleBackFailTwoTimes));
			// The shop list loaded at start pops up with the new row.
			Assert.Equal("2 3 9 10 6", string.Join(" ", Array.ConvertAll(TestGame.Find("Grid").GetComponentsInChildren<GrowUpStoreGoodsItem>(), row => row.name)));
			CloseBattle();

			Assert.False(unlocked((int)GrowUpStoreEventType.BattleBackTerritory));
			Battle(BattleType.LingDi, "{\"fight\":" + Report(0, D(1, 101, 0)) + "}");
			SceneRunner.RunSeconds(3f);
			Assert.True(unlocked((int)GrowUpStoreEventType.BattleBackTerritory));
			// The territory loss unlocks its own offer, and afterwards the hunt fail count reads 0
			// again.
			Assert.Equal(0, game.Game.BattleManager.PveBattleFailTimes);
		}
	}
}
