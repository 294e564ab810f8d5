/*
 * Checks the start-up path and the managers under it: the main window and title bar filled from
 * the server's player, the title bar following later player changes, the network queue's delivery
 * and error handling, control lookup and disposal, per-frame timer events and muting in the audio
 * manager. Network tests queue nodes, start the queue with BeginNetNodeList and run frames until
 * idle so the replies are handled before the asserts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The start (GameManager, networking, main window and title bar) and the managers it rests on.
/// </summary>
public class StartTests
{
	[Fact]
	public void StartShowsTheMainWindowAndTheServersPlayer()
	{
		using (TestGame game = new TestGame())
		{
			Assert.True(TestGame.Find("MainWindow").activeInHierarchy);
			Assert.Equal("Gardener", TestGame.Text("titleWindow", "NameLabel"));
			Assert.Equal("12", TestGame.Text("titleWindow", "GradeLabel"));
			Assert.Equal("12000", TestGame.Text("titleWindow", "GoldcoinLabel"));
			Assert.Equal("500", TestGame.Text("titleWindow", "GoldpaperLabel"));
			Assert.Equal("18/30", TestGame.Text("titleWindow", "ChallengeNumLabel"));
			// The VIP level is shown as the sprite name, "3" for VIP 3.
			Assert.Equal("3", TestGame.Find("VipNumber").GetComponent<UISprite>().spriteName);
			Assert.Equal(3, game.Game.WareHouseManager.GetMyToolInfoByIDfromWareHouse(6).ToolAmount);
		}
	}

	[Fact]
	public void TitleBarRedrawsWhenThePlayerChanges()
	{
		using (TestGame game = new TestGame())
		{
			// Setting player fields is expected to redraw the bar at once, with no frame run in
			// between.
			game.Player.RMB_count = 321;
			game.Player.hunt_count = 20;
			game.Player.VIP_level = 10;
			Assert.Equal("321", TestGame.Text("titleWindow", "GoldpaperLabel"));
			Assert.Equal("20/30", TestGame.Text("titleWindow", "ChallengeNumLabel"));
			Assert.Equal("10", TestGame.Find("VipNumber").GetComponent<UISprite>().spriteName);

			// The second currency slot shows the premium currency, so honour is not written there.
			game.Player.honour = 999;
			Assert.Equal("321", TestGame.Text("titleWindow", "GoldpaperLabel"));

			// An end time of 0 counts as expired, and the VIP number on the button is hidden.
			game.Player.VIP_endtime = 0;
			Assert.False(TestGame.Find("titleWindow").transform.Find("Button_OpenVip/VipNumberRoot").gameObject.activeSelf);
		}
	}

	/// <summary>
	/// Records the id of every net message this control receives, to show which nodes reach
	/// registered controls.
	/// </summary>
	private class Listener : ControlBase
	{
		public List<int> ids = new List<int>();

		protected override void EventNetMessage(NetRequestNode netNode, net_state state)
		{
			ids.Add(netNode.ID);
		}
	}

	/// <summary>
	/// Builds a GetInfo request with the current cookie; creating the node already queues it, as
	/// Request alone is enough for the replies in the other tests.
	/// </summary>
	private static NetRequestNode Request(NetWorkManager net, int id)
	{
		Hashtable hash = new Hashtable();
		hash.Add("pvz_ios_cookie", net.PVZ_Cookie);
		return net.CreateNetNode("test", id, net.ServerPath + "/pvz/index.php/user/GetInfo", hash);
	}

	[Fact]
	public void NetQueueSendsEachNodeOnceToReceiversAndControls()
	{
		using (TestGame game = new TestGame())
		{
			NetWorkManager net = game.Game.NetWorkManager;
			List<int> received = new List<int>();
			net.AddNetMessageReceiveEvent((node, state) => received.Add(node.ID));
			Listener control = new Listener();
			game.Game.GetRegisteredControls().Add(control);

			NetRequestNode first = Request(net, 1);
			// first is already queued by its creation, so this second add checks that a node
			// queued twice is sent once.
			net.AddNetNodeToList(first);
			net.BeginNetNodeList();
			Request(net, 2);
			// Node 2 is cleared from the queue before the next begin, so it is never sent and only
			// 1 is received.
			net.CleanNetNodeList();
			net.BeginNetNodeList();
			SceneRunner.RunUntilIdle();
			Assert.Equal(new[] { 1 }, received);
			Assert.Equal(new[] { 1 }, control.ids);
			Assert.True(net.CheckNetDataException(first));

			// A node with an owner reaches only that owner, and only when it asks for replies.
			net.CreateNetNode(control, "owned", 3, first.url, first.postData);
			net.BeginNetNodeList();
			SceneRunner.RunUntilIdle();
			Assert.Equal(new[] { 1 }, control.ids);
			Assert.Equal(new[] { 1, 3 }, received);
		}
	}

	[Fact]
	public void NetErrorsShowABannerAndCallTheErrorHandler()
	{
		using (TestGame game = new TestGame())
		{
			NetWorkManager net = game.Game.NetWorkManager;
			// An unknown cookie makes the server refuse: the data check fails and the server's
			// message is shown as a banner.
			net.PVZ_Cookie = "stranger";
			NetRequestNode refused = Request(net, 4);
			net.BeginNetNodeList();
			SceneRunner.RunUntilIdle();
			Assert.False(net.CheckNetDataException(refused));
			Assert.Equal("unknown cookie", TestGame.Banner());

			// A free port has no server behind it, so the request fails and the error handler is
			// called with null.
			net.ServerPath = "http://127.0.0.1:" + GameServer.FreePort();
			object error = "not called";
			Request(net, 5).onLoadRequestError = obj => error = obj;
			net.BeginNetNodeList();
			SceneRunner.RunUntilIdle();
			Assert.Null(error);
		}
	}

	[Fact]
	public void ControlManagerReturnsRegisteredControlsAndDisposeClosesWindows()
	{
		using (TestGame game = new TestGame())
		{
			UIControlManager controls = game.Game.UIControlManager;
			// A registered control is the same object by type and by name; a fresh manager is
			// expected to hand out a new object on every lookup by name.
			Assert.Same(controls.GetControl<TitleWindowControl>(), controls.GetControl("TitleWindowControl"));

			UIControlManager fresh = new UIControlManager();
			fresh.Initialize();
			Assert.NotSame(fresh.GetControl("TitleWindowControl"), fresh.GetControl("TitleWindowControl"));

			TitleWindowControl title = controls.GetControl<TitleWindowControl>() as TitleWindowControl;
			// Disposing the manager closes its controls' windows, here hiding the title bar.
			fresh.AddControl(title);
			fresh.Dispose();
			Assert.False(title.titlewin.gameObject.activeSelf);
		}
	}

	[Fact]
	public void TimerEventsRunEachFrameAndMayRemoveThemselves()
	{
		using (TestGame game = new TestGame())
		{
			int ticks = 0;
			UpdateEventParameter tick = null;
			// The handler removes itself inside its own call on the third tick, so 10 frames give
			// only 3 ticks.
			tick = new UpdateEventParameter(() =>
			{
				ticks++;
				if (ticks == 3)
				{
					game.Game.TimerManager.ReMoveUpdateEvent(tick);
				}
			});
			game.Game.TimerManager.AddUpdateEvent(tick);
			SceneRunner.RunFrames(10);
			Assert.Equal(3, ticks);

			// Removed and added again before the next frame, it keeps running.
			game.Game.TimerManager.AddUpdateEvent(tick);
			game.Game.TimerManager.ReMoveUpdateEvent(tick);
			game.Game.TimerManager.AddUpdateEvent(tick);
			SceneRunner.RunFrames(2);
			Assert.Equal(5, ticks);
		}
	}

	[Fact]
	public void MuteDropsEffectsAndMusicKeepsTheMute()
	{
		using (TestGame game = new TestGame())
		{
			AudioManagerMono audio = game.Game.AudioManager;
			int children = audio.transform.childCount;
			// While muted AddSound creates no child sound object; after unmuting it creates one.
			audio.ChangeSoundMute(true);
			audio.AddSound("button_normal");
			Assert.Equal(children, audio.transform.childCount);

			// Music created while muted starts muted.
			audio.CreateBackMusic("bgm_music");
			Assert.True(audio.GetComponentInChildren<AudioSource>().mute);
			audio.ChangeSoundMute(false);
			audio.AddSound("button_normal");
			Assert.Equal(children + 1, audio.transform.childCount);
		}
	}
}
