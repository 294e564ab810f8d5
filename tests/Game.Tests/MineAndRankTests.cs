/*
 * Drives the gem mine and the plant ranking through clicks and presses on a running TestGame, then
 * reads labels, sprites, the warehouse and the server's state to check what each action changed.
 * Every test opens its own game in a using block, so nothing carries over between tests. The mine
 * tests follow attempts, zombie hp, rewards and buying limits; the rank tests follow the rows, the
 * detail panel of the clicked row and paging by the scroll bar, counting rank replies to tell
 * fetched pages from remembered ones.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The gem mine (JewelMineButton) and the plant ranking (RankButton).
/// </summary>
public class MineAndRankTests
{
	[Fact]
	public void MineShowsTheGateAndABeatLowersTheZombiesHp()
	{
		using (TestGame game = new TestGame())
		{
			// Entered from the talent window, the mine closes it and the gem guide.
			GameObject talent = new GameObject("PlantGeniusWindow");
			// Both windows are created bare and active, so the test can see that opening the mine
			// deactivates them.
			talent.AddComponent<TalentWindow>();
			GameObject guide = new GameObject("GetGemGuideWindow");
			guide.AddComponent<GemGuideWindow>();
			(game.Game.UIControlManager.GetControl<TalentWindowControl>() as TalentWindowControl).IsFormTalentWin = true;

			game.Click("JewelMineButton");
			Assert.False(talent.activeSelf || guide.activeSelf);
			Assert.Null(GameObject.Find("MainWindow"));
			// Starting values: gate level 1, 5 attempts, 4 attempts left to buy, and Zombie1 at
			// full hp 3.
			Assert.Equal("1", TestGame.Text("JewelMineWindow", "LevelLabel"));
			Assert.Equal("5", TestGame.Text("JewelMineWindow", "CountLabel"));
			Assert.Equal("4", TestGame.Text("JewelMineWindow", "CanBuyLabel"));
			Assert.Equal("3/3", TestGame.Text("Zombie1", "Hp"));

			// One click is one beat: it costs an attempt (5 to 4), takes one hp, and puts one each
			// of tools 24 and 52 in the reward list and the warehouse.
			game.Click("Zombie1");
			Assert.Equal("2/3", TestGame.Text("Zombie1", "Hp"));
			Assert.Equal("4", TestGame.Text("JewelMineWindow", "CountLabel"));
			Assert.Equal("x1", TestGame.Text("Reward24", "num"));
			Assert.Equal("x1", TestGame.Text("Reward52", "num"));
			Assert.Equal(1, game.Game.WareHouseManager.GetMyToolInfoByIDfromWareHouse(24).ToolAmount);

			// The clear reward text shows only while the tips button is held.
			game.Press("PassLevelRewardTips", true);
			Assert.Equal("Red Gem x1\nIron Ore x5", TestGame.Text("PassLevelRewardTipsWindow", "PassLevelRewardLabel"));
			game.Press("HelpButton", true);
			Assert.True(TestGame.Find("HelpTips").activeSelf);

			// Closing destroys the mine window and brings the main window back.
			game.Click("CloseButton");
			Assert.True(TestGame.Find("MainWindow").activeSelf);
			Assert.Null(GameObject.Find("JewelMineWindow"));
		}
	}

	[Fact]
	public void KillingTheLastZombieLevelsTheGateUp()
	{
		using (TestGame game = new TestGame())
		{
			// The seed's attempts and all those to buy beat the three zombies of hp 3.
			game.Click("JewelMineButton");
			// Four bought attempts plus the 5 at start make 9, exactly three zombies of hp 3; hit
			// / 3 sends hits 0-2 to Zombie0, 3-5 to Zombie1 and 6-8 to Zombie2.
			for (int buy = 0; buy < 4; buy++)
			{
				game.Click("BuyCountButton");
			}
			for (int hit = 0; hit < 9; hit++)
			{
				game.Click("Zombie" + hit / 3);
			}
			// The last kill raises the gate to level 2 on the server, and the new gate's zombies
			// have hp 4.
			Assert.Equal(2, (int)game.Server.State["mine"]["level"]);
			Assert.Equal("2", TestGame.Text("JewelMineWindow", "LevelLabel"));
			Assert.Equal("4/4", TestGame.Text("Zombie0", "Hp"));
			Assert.Equal("Red Gem", TestGame.Text("RewardSlot0", "Label"));
			// The special zombie's kill gives a gem of the tool table.
			Assert.Equal("Blue Gem", TestGame.Text("Reward53", "name"));
			Assert.Equal("x5", TestGame.Text("RewardSlot1", "Num"));
			// The hits' ore (two a hit on the special zombie), the clear reward's ore.
			Assert.Equal(17, game.Game.WareHouseManager.GetMyToolInfoByIDfromWareHouse(24).ToolAmount);
			game.Click("ConfirmButton");
			Assert.Null(GameObject.Find("JewelMinePassLevelWindow"));
		}
	}

	[Fact]
	public void BuyingAttemptsBeyondTheLimitIsRefused()
	{
		using (TestGame game = new TestGame())
		{
			// A limit of 1 makes the second buy the first one past the limit.
			game.Server.State["mine"]["buyLimit"] = 1;
			game.Click("JewelMineButton");
			game.Click("BuyCountButton");
			// One buy adds an attempt (5 to 6), uses up the buys left and costs 20 diamonds (500
			// to 480).
			Assert.Equal("6", TestGame.Text("JewelMineWindow", "CountLabel"));
			Assert.Equal("0", TestGame.Text("JewelMineWindow", "CanBuyLabel"));
			Assert.Equal(480, game.Player.RMB_count);

			// The refused buy shows a banner and changes neither the attempts nor the server's
			// balance.
			game.Click("BuyCountButton");
			Assert.Equal("No more attempts can be bought.", TestGame.Banner());
			Assert.Equal("6", TestGame.Text("JewelMineWindow", "CountLabel"));
			Assert.Equal(480, (int)game.Server.State["player"]["RMB_count"]);
		}
	}

	[Fact]
	public void RankShowsTheRowsAndThePlantOfTheClickedRow()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("RankButton");
			Assert.Null(GameObject.Find("MainWindow"));
			// The first page holds 30 rows, and the detail panel starts on rank 1.
			Assert.Equal(30, TestGame.Find("PlayerRankInfoRoot").transform.childCount);
			Assert.Equal("Rose", TestGame.Text("PlaInfo0", "RowPlayerName"));
			Assert.Equal("Moon Shroom", TestGame.Text("PlaInfo0", "RowPlantName"));
			// The fight value is shown with two decimals.
			Assert.Equal("4.00", TestGame.Text("PlaInfo0", "RowFight/RowFightBase"));
			Assert.True(TestGame.Find("PlaInfo0").transform.Find("RowFirst").gameObject.activeSelf);
			Assert.Equal("1", TestGame.Text("PlantRankWindow", "Detail/RankLabel"));
			Assert.Equal("quality_13", TestGame.Find("SpriteQuality").GetComponent<UISprite>().spriteName);
			Assert.Equal("lv.2 Frost Bite", TestGame.Text("PlantRankWindow", "Detail/Skill2"));

			// Clicking a row loads its plant into the detail panel: row index 2 is rank 3. Labels
			// of skills the plant lacks are hidden, and its model is instantiated under ModelRoot.
			game.Click("PlaInfo2");
			Assert.Equal("3", TestGame.Text("PlantRankWindow", "Detail/RankLabel"));
			Assert.Equal("Ivy", TestGame.Text("PlantRankWindow", "Detail/PlayNameLabel"));
			Assert.Equal("lv.1 Sun Heal", TestGame.Text("PlantRankWindow", "Detail/Skill0"));
			Assert.False(TestGame.Find("Detail").transform.Find("Skill1").gameObject.activeSelf);
			Assert.Equal("Organism6(Clone)", TestGame.Find("ModelRoot").transform.GetChild(0).name);

			// The talent tips exist only while the button is held; releasing destroys them.
			game.Press("TalentButton", true);
			Assert.Equal("HP lv.4", TestGame.Text("PlantRankTalentTips", "Talent0"));
			game.Press("TalentButton", false);
			Assert.Null(GameObject.Find("PlantRankTalentTips"));

			game.Click("ReturnButton");
			Assert.True(TestGame.Find("MainWindow").activeSelf);
		}
	}

	[Fact]
	public void SoulLevelIsCappedAtTen()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("RankButton");
			// Rank 1 has soul 12: the effects stop at level 10, the tip tells the real level.
			Transform talent = TestGame.Find("Talent").transform;
			// Soul 12 picks the level-10 effects, while the soul tip still reads lv.12.
			Assert.Equal("Effect_LingHunQiu_10(Clone)", talent.GetChild(0).name);
			Assert.Equal("Effect_TianFuQiu_10(Clone)", talent.GetChild(1).name);
			game.Press("SoulButton", true);
			Assert.Equal("lv.12", TestGame.Text("PlantRankSoulTips", "SoulLevelLabel"));
			game.Press("SoulButton", false);

			// For the plant of row index 20 the talent effect root is expected to be hidden.
			game.Click("PlaInfo20");
			Assert.False(talent.gameObject.activeSelf);
		}
	}

	/// <summary>
	/// Holds the scroll bar at the top (or bottom) for 0.6 s, then lets go and waits out the pause.
	/// </summary>
	private static void Drag(TestGame game, float value)
	{
		// Alternating between value and value + 0.005 changes the scroll value on every frame, so
		// the bar keeps moving at the edge for all 30 frames.
		UIScrollBar bar = TestGame.Find("ScrollBar").GetComponent<UIScrollBar>();
		for (int i = 0; i < 30; i++)
		{
			bar.scrollValue = value + (i % 2) * 0.005f;
			SceneRunner.RunFrame();
		}
		SceneRunner.RunUntilIdle();
		game.Press("ScrollBar", false);
		SceneRunner.RunSeconds(2.1f);
	}

	[Fact]
	public void RankPagesTurnWithTheScrollBar()
	{
		using (TestGame game = new TestGame())
		{
			int fetched = 0;
			// Counts rank replies, so the test can tell pages fetched from the server from pages
			// shown from memory.
			game.Game.NetWorkManager.AddNetMessageReceiveEvent((node, state) => fetched += node.ID == (int)NetDefine.GetOrgFightRank ? 1 : 0);
			game.Click("RankButton");

			Drag(game, 0.99f);
			// The drag turns to page 2, whose first row is rank 31; rows keep their index names,
			// so PlaInfo2 is now rank 33.
			Assert.Equal("31", TestGame.Text("PlaInfo0", "RowRank"));
			game.Click("PlaInfo2");
			Assert.Equal("33", TestGame.Text("PlantRankWindow", "Detail/RankLabel"));

			// Back and forth again: both pages come from memory.
			Drag(game, 0.01f);
			Assert.Equal("1", TestGame.Text("PlaInfo0", "RowRank"));
			Drag(game, 0.99f);
			Assert.Equal("31", TestGame.Text("PlaInfo0", "RowRank"));
			// Two fetches in all: page 1 on opening and page 2 on the first drag down.
			Assert.Equal(2, fetched);

			// Page 4 is the server's last, with 10 plants; the scroll stops there.
			Drag(game, 0.99f);
			Drag(game, 0.99f);
			// Pages 3 and 4 are fetched; page 4 has only PlaInfo0 to PlaInfo9, and the surplus
			// rows of earlier pages are gone.
			Assert.Equal("91", TestGame.Text("PlaInfo0", "RowRank"));
			Assert.True(TestGame.Find("PlaInfo9").activeSelf);
			Assert.Null(GameObject.Find("PlaInfo10"));
			Drag(game, 0.99f);
			// A drag past the last page fetches nothing and stays on rank 91.
			Assert.Equal(4, fetched);
			Assert.Equal("91", TestGame.Text("PlaInfo0", "RowRank"));

			// Back a page and forward again: the last page comes from memory.
			Drag(game, 0.01f);
			Assert.Equal("61", TestGame.Text("PlaInfo0", "RowRank"));
			Drag(game, 0.99f);
			Assert.Equal("91", TestGame.Text("PlaInfo0", "RowRank"));
			Assert.Null(GameObject.Find("PlaInfo10"));
			Assert.Equal(4, fetched);
		}
	}
}
