/*
 * Opens each title bar window by its click and checks what it shows and what its actions change in
 * the player, the warehouse and the server's player record. Uses and purchases go through
 * OptionDialogWindow: a count is chosen with AddButton or MaxButton and confirmed with SureButton,
 * after which title bar labels, warehouse amounts and server fields are compared. Later steps in a
 * test build on the state left by earlier ones, so their order matters.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The title bar's windows: player info, VIP, recharge, VIP cards and challenge books, each from its
/// click, against the server stand-in (seed: VIP 3, 500 diamonds, hunts 18/30, tools 6:3, 7:2, 499:1).
/// </summary>
public class TitleBarWindowTests
{
	/// <summary>
	/// Reads a field of the server's player record as an int.
	/// </summary>
	private static int ServerInt(TestGame game, string field)
	{
		return GameServer.ToInt(game.Server.State["player"][field]);
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so this tells whether an object of that name is
	/// active.
	/// </summary>
	private static bool Active(string name)
	{
		return GameObject.Find(name) != null;
	}

	private static string Sprite(string root, string path)
	{
		return TestGame.Find(root).transform.Find(path).GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void PlayerInfoShowsThePlayerAndOpensTheVipWindow()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("Button_PlayerIcon");
			Assert.Equal("500", TestGame.Text("PlayerInfoWindow", "DiamondLabel"));
			Assert.Equal("340 / 1000", TestGame.Text("PlayerInfoWindow", "ExpLabel"));
			Assert.Equal("VIP3", TestGame.Text("PlayerInfoWindow", "VIPButton/VipLabel"));
			game.Click("VIPButton");
			Assert.True(Active("PlayerVipInforWindow"));
			game.Click("CloseButton");
			game.Click("Button_CloseBtn");
			Assert.False(Active("PlayerInfoWindow"));

			// Once VIP has run out the VIP label goes.
			game.Player.VIP_endtime = 0;
			game.Click("Button_PlayerIcon");
			Assert.False(Active("VIPButton"));
		}
	}

	[Fact]
	public void VipWindowShowsTabsTipsAndClaimsTheDailyGiftOnce()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("Button_OpenVip");
			// VIP exp 300 of 1000 and 1 day left; 12 tabs, one per VIP level.
			Assert.Equal("300/1000", TestGame.Text("PlayerVipInforWindow", "VipExpLabel"));
			Assert.Equal("1", TestGame.Text("PlayerVipInforWindow", "VIPTime/VIPTimeLabel"));
			Assert.Equal(12, TestGame.Find("VipTabs").transform.childCount);

			// Tab 5 takes the selected sprite and the player's own tab 3 goes back to the plain
			// one.
			game.Click("5");
			Assert.StartsWith("VIP 5:", TestGame.Text("PlayerVipInforWindow", "VIPDescriptionLabel"));
			Assert.Equal("SelectedTagBtn1", TestGame.Find("5").GetComponentInChildren<UISlicedSprite>().spriteName);
			Assert.Equal("TagBtn1", TestGame.Find("3").GetComponentInChildren<UISlicedSprite>().spriteName);
			game.Press("RewardButton0", true);
			Assert.Equal("Advanced Challenge Book", TestGame.Text("VIPRewardButtonTips", "ToolName"));
			game.Press("RewardButton0", false);
			Assert.False(Active("VIPRewardButtonTips"));

			// The gift is the player's own level's (VIP 3: 2 challenge books, 1 time sand), on the server too.
			game.Click("ButtonReward");
			Assert.Equal("x2", TestGame.Text("RewardWindow", "ToolGrid/Reward6/num"));
			// After claiming, vaward is -2 and tool 6 goes 3 to 5 on the server and in the
			// warehouse.
			Assert.Equal(-2, ServerInt(game, "vaward"));
			Assert.Equal(5, game.Server.ToolAmount(6));
			Assert.Equal(5, game.Game.WareHouseManager.GetMyToolInfoByIDfromWareHouse(6).ToolAmount);
			game.Click("OkButton");
			Assert.Equal("Claimed", TestGame.Text("PlayerVipInforWindow", "ButtonReward/HaveRewardLabel"));
			// A second click opens no reward window and gives nothing more.
			game.Click("ButtonReward");
			Assert.False(Active("RewardWindow"));
			Assert.Equal(5, game.Server.ToolAmount(6));

			// Under a day left (85000 s) reads in hours.
			game.Player.VIP_endtime = 85000;
			Assert.Equal("23", TestGame.Text("PlayerVipInforWindow", "VIPTime/VIPTimeLabel"));

			// The top level's layout hides the next level; the window still redraws when the time runs out.
			game.Player.VIP_level = 12;
			game.Player.VIP_endtime = 0;
			Assert.True(Active("NotVipLabel"));
		}
	}

	[Fact]
	public void ExpiredVipGetsTheNonVipLayoutAndLevelZeroReadsAsTierOne()
	{
		using (TestGame game = new TestGame())
		{
			game.Player.VIP_level = 0;
			game.Player.VIP_endtime = 0;
			game.Click("Button_OpenVip");
			Assert.True(Active("NotVipLabel"));
			Assert.False(Active("ButtonReward"));
			Assert.StartsWith("VIP 1:", TestGame.Text("PlayerVipInforWindow", "VIPDescriptionLabel"));
			// At level 0 the exp target reads 100.
			Assert.Equal("300/100", TestGame.Text("PlayerVipInforWindow", "VipExpLabel"));
			// With no tab of his own a never-VIP player's tabs show their levels.
			game.Click("2");
			Assert.StartsWith("VIP 2:", TestGame.Text("PlayerVipInforWindow", "VIPDescriptionLabel"));
			game.Click("5");
			Assert.StartsWith("VIP 5:", TestGame.Text("PlayerVipInforWindow", "VIPDescriptionLabel"));
			Assert.Equal("SelectedTagBtn1", TestGame.Find("5").GetComponentInChildren<UISlicedSprite>().spriteName);
			Assert.Equal("TagBtn1", TestGame.Find("2").GetComponentInChildren<UISlicedSprite>().spriteName);
			// The recharge button of the VIP window opens the tool window with the month card
			// first.
			game.Click("RechargeButton");
			Assert.Equal("Month Card", TestGame.Text("UseVipOrChallengeBookWindow", "ToolItem1/LeftItemLabel"));
		}
	}

	[Fact]
	public void RechargeListsGoodsPaysNothingUnpaidAndRefreshesAfterClosing()
	{
		using (TestGame game = new TestGame())
		{
			// Territory hides the top-up button; back on the main screen it is there again.
			for (int i = 0; i < 2; i++)
			{
				game.Click("TerritoryButton");
				game.Click("CloseButton");
			}
			game.Click("Button_AddMoney");
			Assert.Equal("300 / 1000", TestGame.Text("RechargeWindow", "VipExpLabel"));
			// 700 more exp is needed: 1000 - 300.
			Assert.Equal("700", TestGame.Text("RechargeWindow", "TopRight/NeededExpLabel"));
			Assert.Equal(4, TestGame.Find("GoodsGrid").transform.childCount);
			Assert.Equal("Month Card", TestGame.Text("GoodsGrid", "GoodButton0/GoodsName"));
			Assert.Equal("￥30", TestGame.Text("GoodsGrid", "GoodButton2/GoodsPrice"));

			// The payment does not complete, so the banner shows and the diamonds stay 500 on both
			// sides.
			game.Click("GoodButton2");
			Assert.Equal("Payment was not completed.", TestGame.Banner());
			Assert.Equal(500, game.Player.RMB_count);
			Assert.Equal(500, ServerInt(game, "RMB_count"));

			// The server's balance, first pay and month card reach the player 5 s after closing.
			game.Server.State["player"]["RMB_count"] = 800;
			game.Server.State["player"]["first_pay"] = 1;
			game.Server.State["player"]["month_card_time"] = 3600;
			game.Click("CloseButton");
			// At 4.9 s nothing has changed; the log is captured only over the next 0.2 s, which
			// crosses the 5 s mark.
			SceneRunner.RunSeconds(4.9f);
			SceneRunner.RunUntilIdle();
			Assert.Equal(500, game.Player.RMB_count);
			StringWriter log = new StringWriter();
			SceneRunner.Log = log;
			SceneRunner.RunSeconds(0.2f);
			SceneRunner.RunUntilIdle();
			SceneRunner.Log = null;
			Assert.Equal("800", TestGame.Text("titleWindow", "GoldpaperLabel"));
			// The bar registered on each visit, but draws the change once.
			Assert.Single(Regex.Matches(log.ToString(), "金卷更新"));
			Assert.Equal(1, game.Player.first_pay);

			// An active month card hides the month card goods.
			game.Click("Button_AddMoney");
			// The active month card leaves three goods, moving 60 Diamonds to slot 1.
			Assert.Equal(3, TestGame.Find("GoodsGrid").transform.childCount);
			Assert.Equal("60 Diamonds", TestGame.Text("GoodsGrid", "GoodButton1/GoodsName"));
		}
	}

	[Fact]
	public void ChallengeBooksRaiseHuntsLowerStockAndStopAtTheHuntRoom()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("Button_AddCount");
			// Three plain books in stock; using 2 adds one hunt each, 18 to 20, leaving 1.
			Assert.Equal("3", TestGame.Text("UseVipOrChallengeBookWindow", "ToolItem1/LeftItemAcount"));
			game.Click("ToolItem1");
			game.Click("AddButton");
			Assert.Equal("2", TestGame.Text("OptionDialogWindow", "CountLabel"));
			game.Click("SureButton");
			Assert.Equal("20/30", TestGame.Text("titleWindow", "ChallengeNumLabel"));
			Assert.Equal(1, game.Server.ToolAmount(6));
			Assert.Equal(20, ServerInt(game, "hunt_count"));

			// Tool 7 goes in bundles of 5: room 10 allows both books.
			game.Click("Button_AddCount");
			Assert.Equal("1", TestGame.Text("UseVipOrChallengeBookWindow", "ToolItem1/LeftItemAcount"));
			game.Click("ToolItem2");
			game.Click("AddButton");
			// The second click is held at the stock of 2; two bundles of 5 fill the room of 10, 20
			// to 30, leaving no tool 7.
			game.Click("AddButton");
			Assert.Equal("2", TestGame.Text("OptionDialogWindow", "CountLabel"));
			game.Click("SureButton");
			Assert.Equal("30/30", TestGame.Text("titleWindow", "ChallengeNumLabel"));
			Assert.Equal(0, game.Server.ToolAmount(7));

			// At 30/30 a plain book is refused.
			game.Click("Button_AddCount");
			game.Click("ToolItem1");
			Assert.Equal("Your hunts are already at the maximum.", TestGame.Banner());

			// 27 leaves room for 3, less than a bundle of 5, so the advanced book is refused
			// though one is in stock.
			game.Player.hunt_count = 27;
			game.Game.WareHouseManager.AddTool(7, 1);
			game.Click("ToolItem2");
			Assert.Equal("Fewer than 5 hunts are missing, so the advanced book cannot be used.", TestGame.Banner());
			Assert.False(Active("OptionDialogWindow"));
		}
	}

	[Fact]
	public void HuntsWithoutStockAreBoughtCappedByMoneyAndRoom()
	{
		using (TestGame game = new TestGame())
		{
			// With no tool 7 the book is bought at 48 diamonds; Max picks 2 for 96, as room for 12
			// hunts fits two bundles of 5: 18 to 28, 500 to 404.
			game.Game.WareHouseManager.RemoveToolFromWareHouse(7, 2);
			game.Click("Button_AddCount");
			game.Click("ToolItem2");
			Assert.Equal("48", TestGame.Text("OptionDialogWindow", "PriceLabel"));
			game.Click("MaxButton");
			Assert.Equal("96", TestGame.Text("OptionDialogWindow", "PriceLabel"));
			game.Click("SureButton");
			Assert.Equal("28/30", TestGame.Text("titleWindow", "ChallengeNumLabel"));
			Assert.Equal(404, ServerInt(game, "RMB_count"));
			Assert.Equal("404", TestGame.Text("titleWindow", "GoldpaperLabel"));

			// At 28/30 only two hunts are missing, so buying is refused.
			game.Click("Button_AddCount");
			game.Click("ToolItem2");
			Assert.Equal("Fewer than 5 hunts are missing, so the advanced book cannot be bought.", TestGame.Banner());

			// With no plain books and 9 diamonds a plain book can be neither used nor bought.
			game.Game.WareHouseManager.RemoveToolFromWareHouse(6, 3);
			game.Player.RMB_count = 9;
			game.Click("ToolItem1");
			Assert.Equal("Not enough diamonds, or no room for more hunts.", TestGame.Banner());
			Assert.False(Active("OptionDialogWindow"));
		}
	}

	[Fact]
	public void VipCardsAreUsedOrBoughtAndRefusedWithoutMoney()
	{
		using (TestGame game = new TestGame())
		{
			// A lapsed VIP 3 at 30/30 hunts: his level's digits, and a card is not capped by the hunt room.
			game.Player.vaward = -2;
			game.Player.VIP_endtime = 0;
			game.Server.State["player"]["VIP_endtime"] = 0;
			game.Player.hunt_count = 30;
			game.Click("Button_OpenVip");
			Assert.Equal("3", Sprite("PlayerVipInforWindow", "CurrentVipRoot/VIPNum"));
			Assert.Equal("4", Sprite("PlayerVipInforWindow", "TopRightDesc/NextVipRoot/VIPNum"));
			game.Click("AddVipDaysBtn");
			Assert.Equal("1", TestGame.Text("UseVipOrChallengeBookWindow", "ToolItem1/LeftItemAcount"));
			// One card in stock; Max picks 1 despite full hunts, and it adds 30 days, 30 × 86400 s
			// on the server.
			game.Click("ToolItem1");
			game.Click("MaxButton");
			game.Click("SureButton");
			Assert.Equal(30 * 86400, ServerInt(game, "VIP_endtime"));
			Assert.Equal(0, game.Server.ToolAmount(499));
			Assert.Equal("30", TestGame.Text("PlayerVipInforWindow", "VIPTime/VIPTimeLabel"));
			Assert.False(Active("NotVipLabel"));
			// A card gives the day's gift again, and the open VIP window redraws its button.
			Assert.True(Active("GetRewardLabel"));
			Assert.Equal("", TestGame.Text("PlayerVipInforWindow", "ButtonReward/HaveRewardLabel"));

			game.Click("AddVipDaysBtn");
			game.Click("ToolItem2");
			// A bought card costs 388, 500 to 112, and takes the end time to 120 days, 90 more
			// than the used card gave.
			Assert.Equal("388", TestGame.Text("OptionDialogWindow", "PriceLabel"));
			game.Click("SureButton");
			Assert.Equal(112, ServerInt(game, "RMB_count"));
			Assert.Equal("112", TestGame.Text("titleWindow", "GoldpaperLabel"));
			Assert.Equal(120 * 86400, game.Player.VIP_endtime);

			game.Click("AddVipDaysBtn");
			// 112 diamonds are short of 388, so buying is refused with no dialog and no change on
			// the server.
			game.Click("ToolItem1");
			Assert.Equal("Not enough diamonds to buy a VIP card.", TestGame.Banner());
			Assert.False(Active("OptionDialogWindow"));
			Assert.Equal(112, ServerInt(game, "RMB_count"));
			Assert.Equal(120 * 86400, ServerInt(game, "VIP_endtime"));
		}
	}
}
