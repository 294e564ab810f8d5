/*
 * Tests the big wheel and the growth shop by clicking through the UI and then checking both the
 * client's player and warehouse data and the server's JSON state. The Spin helper confirms a draw,
 * checks the start button is off and gray while the wheel turns, runs enough frames for the spin
 * and its pause, and reads the first won tool from the reward window. AssertStopSlot then finds
 * that tool's slot in the server's reward list and checks the wheel's final angle against it. The
 * shop tests cover the buy confirmation, too little currency, parsing of the packed shop string
 * into entries and unlock bits, and the countdown that unlock events restart.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// The big wheel (WheelWindow, WheelTipsWnidow, WheelToolTips) and the growth shop
/// (GrowUpStoreWindow, GrowUpStoreGoodsItem, OptionWindow) against the server stand-in.
/// </summary>
public class WheelAndShopTests
{
	private static WheelWindow Wheel()
	{
		return TestGame.Find("WheelWindow").GetComponent<WheelWindow>();
	}

	/// <summary>
	/// Confirms the draw and runs the spin with its 1.5 s pause; returns the first tool won.
	/// </summary>
	private static RewardToolInfo Spin(TestGame game)
	{
		game.Click("ConfirmButton");
		// The start button must stay unclickable for the whole spin, so no second draw can begin
		// before the first one ends.
		Assert.False(Wheel().ButtonStart.collider.enabled);
		Assert.Equal("GrayButton", TestGame.Find("ButtonStart").transform.Find("Background").GetComponent<UISprite>().spriteName);
		// 17 seconds of frames covers the spin and its pause; RunUntilIdle then lets the reward
		// window open.
		SceneRunner.RunSeconds(17);
		SceneRunner.RunUntilIdle();
		Transform row = TestGame.Find("RewardWindow").GetComponent<RewardWindow>().toolGrid.transform.GetChild(0);
		// A reward row is named "Reward" followed by the tool id, and its num label has one
		// leading character before the amount, which is dropped here.
		int id = int.Parse(row.name.Substring("Reward".Length));
		return new RewardToolInfo(id, int.Parse(row.Find("num").GetComponent<UILabel>().text.Substring(1)));
	}

	/// <summary>
	/// Slot i is under the pointer while the wheel's z is within 15° of −30·i.
	/// </summary>
	private static void AssertStopSlot(TestGame game, RewardToolInfo won)
	{
		JsonData rewards = game.Server.State["wheel"]["reward"];
		int slot = 0;
		// The slot is the index of the first server reward entry whose id matches the tool won.
		while ((int)rewards[slot]["id"] != won.id)
		{
			slot++;
		}
		// The sum is folded into −180 to 180. Example: slot 2 at z 300 gives 360 % 360 = 0, then
		// 540 % 360 = 180, minus 180 = 0, which passes; z 320 gives an offset of 20 and fails.
		float offset = ((Wheel().wheel.localEulerAngles.z + 30 * slot) % 360 + 540) % 360 - 180;
		Assert.True(Mathf.Abs(offset) <= 15, "slot " + slot + " at z " + Wheel().wheel.localEulerAngles.z);
	}

	[Fact]
	public void WheelFreeDrawSpinsToTheToolWonAndGivesIt()
	{
		using (TestGame game = new TestGame())
		{
			Assert.True(TestGame.Find("FreeDrawMark").activeSelf);
			game.Click("WheelButton");
			// Opening the wheel hides the main window, and closing the wheel brings it back.
			Assert.Null(GameObject.Find("MainWindow"));
			Assert.Equal("2025.01.01-2031.01.01", TestGame.Text("WheelWindow", "DateLabel"));
			Assert.Equal("5", TestGame.Text("WheelWindow", "Wheel/slot4/Amount"));
			Assert.Equal("Free Spin", TestGame.Text("WheelWindow", "ButtonStart/Label"));

			// Holding a slot shows that slot's tool tip, and releasing the press hides it.
			game.Press("slot3", true);
			Assert.Equal("Challenge Book", TestGame.Text("WheelWindow", "ToolTip"));
			game.Press("slot3", false);
			Assert.False(Wheel().transform.Find("ToolTip").gameObject.activeSelf);

			game.Click("ButtonStart");
			Assert.Equal("Use your free spin?", TestGame.Text("WheelTipsWnidow", "TipsLabel"));
			RewardToolInfo won = Spin(game);
			AssertStopSlot(game, won);
			// A free spin costs nothing, so the player still has 500 diamonds.
			Assert.Equal(500, (int)game.Server.State["player"]["RMB_count"]);
			Assert.Equal("500", TestGame.Text("titleWindow", "GoldpaperLabel"));
			// The warehouse amount of the tool won must equal the server's count after the reward
			// is given.
			Assert.Equal(game.Server.ToolAmount(won.id), game.Game.WareHouseManager.GetMyToolInfoByIDfromWareHouse(won.id).ToolAmount);
			Assert.True(Wheel().ButtonStart.collider.enabled);

			game.Click("OkButton");
			game.Click("CloseButton");
			Assert.True(TestGame.Find("MainWindow").activeInHierarchy);
			// Once the free draw is used, the mark on the main window's wheel button goes away.
			Assert.False(TestGame.Find("WheelButton").transform.Find("FreeDrawMark").gameObject.activeSelf);
		}
	}

	[Fact]
	public void FreeDrawIsUsedOnceThenDrawsArePaid()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("WheelButton");
			game.Click("ButtonStart");
			Spin(game);
			// The server clears has_free after the first draw, and the button label changes to the
			// paid text.
			Assert.Equal(0, (int)game.Server.State["wheel"]["has_free"]);
			Assert.Equal("Spin", TestGame.Text("WheelWindow", "ButtonStart/Label"));

			game.Click("ButtonStart");
			Assert.Equal("Spin once for 20 diamonds?", TestGame.Text("WheelTipsWnidow", "TipsLabel"));
			AssertStopSlot(game, Spin(game));
			// One paid spin costs 20: 500 − 20 = 480.
			Assert.Equal("480", TestGame.Text("titleWindow", "GoldpaperLabel"));

			game.Click("ButtonFast");
			Assert.Equal("Spin 10 times for 180 diamonds?", TestGame.Text("WheelTipsWnidow", "TipsLabel"));
			Spin(game);
			Assert.Equal(10, TestGame.Find("RewardWindow").GetComponent<RewardWindow>().toolGrid.transform.childCount);
			// Ten spins cost 180, so 480 − 180 = 300, and the client and the server must agree on
			// it.
			Assert.Equal(300, game.Player.RMB_count);
			Assert.Equal(300, (int)game.Server.State["player"]["RMB_count"]);
		}
	}

	[Fact]
	public void AToolWonWithAnotherAmountSkipsTheSpin()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("WheelButton");
			foreach (JsonData reward in game.Server.State["wheel"]["reward"])
			{
				// Every amount is raised by 10, so the amount won matches no slot on the wheel
				// shown.
				reward["amount"] = (int)reward["amount"] + 10;
			}
			float z = Wheel().wheel.localEulerAngles.z;
			game.Click("ButtonStart");
			game.Click("ConfirmButton");
			// 1.6 seconds covers only the 1.5 s pause, which is enough when the spin is skipped.
			SceneRunner.RunSeconds(1.6f);
			SceneRunner.RunUntilIdle();
			// The wheel stays at its starting angle, the reward window still opens, and the button
			// is turned back on.
			Assert.Equal(z, Wheel().wheel.localEulerAngles.z);
			Assert.True(TestGame.Find("RewardWindow").activeInHierarchy);
			Assert.True(Wheel().ButtonStart.collider.enabled);

			// A tool that is on no slot of the wheel shown skips the spin too.
			game.Click("OkButton");
			foreach (JsonData reward in game.Server.State["wheel"]["reward"])
			{
				reward["id"] = 52;
			}
			game.Click("ButtonStart");
			game.Click("ConfirmButton");
			SceneRunner.RunSeconds(1.6f);
			SceneRunner.RunUntilIdle();
			Assert.True(TestGame.Find("RewardWindow").activeInHierarchy);
			Assert.True(Wheel().ButtonStart.collider.enabled);
		}
	}

	private static void ClickBuy(string gid)
	{
		// UICamera.Click returns whether the click reached the object, so asserting true also
		// shows the buy button's collider is on.
		Assert.True(UICamera.Click(TestGame.Find(gid).transform.Find("BuyButton").gameObject));
		SceneRunner.RunUntilIdle();
	}

	[Fact]
	public void GrowthShopListsTheEntriesAndBuysOnce()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("GrowUpStoreButton");
			// The shop lists four entries, each a child of Grid named by its entry id.
			Assert.Equal(4, TestGame.Find("Grid").transform.childCount);
			Assert.Equal("x10", TestGame.Text("2", "Reward0/Count0"));
			Assert.Equal("x2", TestGame.Text("2", "Reward1/Count1"));
			Assert.True(TestGame.Find("2").transform.Find("Reward1/Plus1").gameObject.activeSelf);
			// Entry 2 has two rewards, so the plus sign between them shows and the third reward
			// slot is hidden.
			Assert.False(TestGame.Find("2").transform.Find("Reward2").gameObject.activeSelf);
			Assert.Equal("50 Buy", TestGame.Text("2", "BuyButton/BuyLabel"));
			// Entry 3's buy button has its collider turned off.
			Assert.False(TestGame.Find("3").transform.Find("BuyButton").GetComponent<Collider>().enabled);

			ClickBuy("2");
			Assert.Equal("Buy this pack for 50 diamonds? You also get 5000 gold.", TestGame.Text("OptionWindow", "MessageLabel"));
			game.Click("CancelButton");
			Assert.Null(GameObject.Find("OptionWindow"));
			// Cancel closes the prompt and sends nothing, so the server's diamonds stay at 500.
			Assert.Equal(500, (int)game.Server.State["player"]["RMB_count"]);

			ClickBuy("2");
			game.Click("OkButton");
			Assert.Equal(450, (int)game.Server.State["player"]["RMB_count"]);
			Assert.Equal(2, (int)game.Server.State["grShop"]["2"]["state"]);
			Assert.Equal(450, game.Player.RMB_count);
			// The pack's gold bonus is added to the client's gold, and its tool is counted into
			// the warehouse from the server's reply.
			Assert.Equal(17000, game.Player.gold_count);
			Assert.Equal(game.Server.ToolAmount(2), game.Game.WareHouseManager.GetMyToolInfoByIDfromWareHouse(2).ToolAmount);
			Assert.Equal("Purchase successful!", TestGame.Banner());
			Assert.Equal("GrayButton", TestGame.Find("2").transform.Find("BuyButton/Background").GetComponent<UISprite>().spriteName);
			// A bought entry is grayed and its button no longer takes clicks.
			Assert.False(UICamera.Click(TestGame.Find("2").transform.Find("BuyButton").gameObject));

			game.Click("CloseButton");
			Assert.Null(GameObject.Find("GrowUpStoreWindow"));

			// The pop-up of an unlock shows the stored list, the row bought above grey.
			(game.Game.UIControlManager.GetControl<GrowUpStoreWindowControl>() as GrowUpStoreWindowControl).TriggerEvent(GrowUpStoreEventType.BattleBackFailTwoTimes);
			SceneRunner.RunUntilIdle();
			Assert.Equal("GrayButton", TestGame.Find("2").transform.Find("BuyButton/Background").GetComponent<UISprite>().spriteName);
		}
	}

	[Fact]
	public void TooLittleCurrencyShowsTheBannerAndSendsNothing()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("GrowUpStoreButton");
			// Only the client's diamonds are lowered; the check happens before any request, so the
			// server stays at 500.
			game.Player.RMB_count = 299;
			ClickBuy("10");
			Assert.Equal("Not enough diamonds.", TestGame.Banner());
			Assert.Null(GameObject.Find("OptionWindow"));
			Assert.Equal(500, (int)game.Server.State["player"]["RMB_count"]);
			// Entry 10 keeps state 1 because no purchase reached the server.
			Assert.Equal(1, (int)game.Server.State["grShop"]["10"]["state"]);
		}
	}

	[Fact]
	public void PackedShopStringDropsShortPiecesAndCountsDown()
	{
		using (TestGame game = new TestGame())
		{
			GrowUpStoreWindowControl control = game.Game.UIControlManager.GetControl<GrowUpStoreWindowControl>() as GrowUpStoreWindowControl;
			Dictionary<int, GrowUpStoreInfo> parsed = null;
			NetRequestNode node = new NetRequestNode(null, "GetGrShop", (int)NetDefine.GetGrShop, "", null);
			// Pieces are split on ';' and fields on ','; "5,1" and "x" have fewer than three
			// fields and are dropped, as is the empty piece after the last ';'.
			node.FormatResultText = "{\"sshop\":\"4,1,3603;5,1;x;7,2,1;\"}";
			game.Player.gu_state = 0;
			node.JsonData = JSONObject.Parse(node.FormatResultText);
			node.onLoadRequestFinish = obj => parsed = obj as Dictionary<int, GrowUpStoreInfo>;
			control.ReceiveNetMessage(node, net_state.AllOver);

			Assert.Equal(new[] { 4, 7 }, parsed.Keys);
			Assert.Equal(2, parsed[7].State);
			// Each parsed entry id sets its bit in gu_state: 1 << 4 | 1 << 7 = 16 + 128 = 144.
			Assert.Equal((1 << 4) | (1 << 7), game.Player.gu_state);
			// The countdown takes the largest time, above the hour of the list loaded at start.
			Assert.Equal(3603, control.GetGrowUpStoreLeftTime());
			SceneRunner.RunSeconds(3.5f);
			// The countdown goes in whole seconds: after 3.5 s it has gone down 3, from 3603 to
			// 3600.
			Assert.Equal(3600, control.GetGrowUpStoreLeftTime());
		}
	}

	[Fact]
	public void TriggerEventUnlocksAnEntryOnlyOnce()
	{
		// The shop answers an empty list at start: the window opens empty, an unlock adds its entry.
		using (TestGame game = new TestGame(state => state["grShop"] = JsonMapper.ToObject("{}")))
		{
			GrowUpStoreWindowControl control = game.Game.UIControlManager.GetControl<GrowUpStoreWindowControl>() as GrowUpStoreWindowControl;
			game.Click("GrowUpStoreButton");
			Assert.Equal(0, TestGame.Find("Grid").transform.childCount);
			game.Click("CloseButton");
			int replies = 0;
			// The count of replies shows whether an unlock sent a request at all.
			game.Game.NetWorkManager.AddNetMessageReceiveEvent((node, state) => replies++);

			Assert.True(control.TriggerEvent(GrowUpStoreEventType.WithOutTimeSand));
			SceneRunner.RunUntilIdle();
			Assert.Equal(1, replies);
			// The first unlock creates server entry 1 with state 1, sets its bit in gu_state, and
			// starts the countdown at one hour.
			Assert.Equal(1, (int)game.Server.State["grShop"]["1"]["state"]);
			Assert.Equal(1 << (int)GrowUpStoreEventType.WithOutTimeSand, game.Player.gu_state & (1 << (int)GrowUpStoreEventType.WithOutTimeSand));
			Assert.Equal("30 Buy", TestGame.Text("1", "BuyButton/BuyLabel"));
			Assert.Equal(3600, control.GetGrowUpStoreLeftTime());

			// An unlock whose bit is already set returns false and sends nothing, so the reply
			// count stays at 1.
			Assert.False(control.TriggerEvent(GrowUpStoreEventType.WithOutTimeSand));
			SceneRunner.RunUntilIdle();
			Assert.Equal(1, replies);
		}
	}

	[Fact]
	public void AnUnlockAfterTheCountdownEndedCountsDownAgain()
	{
		using (TestGame game = new TestGame(state => state["grShop"] = JsonMapper.ToObject("{\"2\":{\"state\":1,\"time\":5}}")))
		{
			GrowUpStoreWindowControl control = game.Game.UIControlManager.GetControl<GrowUpStoreWindowControl>() as GrowUpStoreWindowControl;
			SceneRunner.RunSeconds(6);
			// The entry's time of 5 seconds runs out after 6 seconds, leaving 0.
			Assert.Equal(0, control.GetGrowUpStoreLeftTime());
			control.TriggerEvent(GrowUpStoreEventType.WithOutTimeSand);
			SceneRunner.RunUntilIdle();
			SceneRunner.RunSeconds(2);
			// The new unlock restarts the countdown near one hour; after 2 more seconds it must be
			// between 3590 and 3599.
			Assert.InRange(control.GetGrowUpStoreLeftTime(), 3590, 3599);
		}
	}
}
