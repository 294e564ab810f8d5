/*
 * Checks the task list, the territory window and its messages, and several public helpers, each on
 * a fresh TestGame. Task tests edit the server's task entries with ServerTask, refetch with
 * FetchTasks and read the TaskManager's view; territory tests click through the window and compare
 * labels with the player on client and server. The helper tests cover the status report to the GM
 * address, big-number formatting and the game name of each platform group.
 */
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Tasks, the territory, and the helpers' public calls.
/// </summary>
public class TaskAndTerritoryTests
{
	/// <summary>
	/// Finds the server's task entry by id, or null if none has it; tests write to the entry and
	/// refetch, so the next list reflects the change.
	/// </summary>
	private static JsonData ServerTask(TestGame game, int id)
	{
		foreach (JsonData task in game.Server.State["tasks"])
		{
			if ((int)task["task_id"] == id)
			{
				return task;
			}
		}
		return null;
	}

	/// <summary>
	/// Requests the task list and runs until idle, so the reply is parsed before the caller
	/// asserts.
	/// </summary>
	private static void FetchTasks()
	{
		GameManager.GetInstance().TaskManager.GetTaskList();
		SceneRunner.RunUntilIdle();
	}

	[Fact]
	public void TaskButtonListsTheTasksAndAcceptingThenClaimingGivesTheRewardOnce()
	{
		using (TestGame game = new TestGame())
		{
			// A new task is present at start, so the main window's task mark shows.
			Assert.True(TestGame.Find("TaskMark").activeSelf);
			game.Click("TaskButton");
			Assert.Equal("Reach level 5", TestGame.Text("Task1001", "NameLabel"));
			Assert.Equal("5 / 5", TestGame.Text("Task1001", "ProgLabel"));
			Assert.Equal("New", TestGame.Text("Task1001", "StatusLabel"));
			Assert.Equal("In progress", TestGame.Text("Task2002", "StatusLabel"));
			Assert.Equal("DailyList", TestGame.Find("Task2002").transform.parent.name);
			Assert.Equal("EventList", TestGame.Find("Task3002").transform.parent.name);
			// Daily and event tasks go to separate lists, and task 2003 gets no row.
			Assert.Null(GameObject.Find("Task2003"));

			game.Click("AcceptButton");
			Assert.Equal("Finished", TestGame.Text("Task1001", "StatusLabel"));
			// Claiming adds 500 gold, 12000 to 12500, and removes the row; with no new task left
			// the mark goes too.
			game.Click("AwardButton");
			Assert.Equal("12500", TestGame.Text("titleWindow", "GoldcoinLabel"));
			Assert.Null(GameObject.Find("Task1001"));
			Assert.Null(GameObject.Find("TaskMark"));

			// Claiming 1001 again straight through the manager is refused, and the gold stays the
			// same on client and server.
			game.Game.TaskManager.GetTaskAward(new TaskInfo(1001, 1, "", "5"), null, null);
			SceneRunner.RunUntilIdle();
			Assert.Equal("This task has no reward to claim", TestGame.Banner());
			Assert.Equal(12500, game.Player.gold_count);
			Assert.Equal(12500, (int)game.Server.Player["gold_count"]);
		}
	}

	[Fact]
	public void TaskListRules()
	{
		using (TestGame game = new TestGame())
		{
			TaskManager tasks = game.Game.TaskManager;
			// Ids 3000-4000 are read from the event table.
			Assert.Equal("Event: spin the big wheel once", tasks.ActiveTaskList[3001].task_name);

			// Status "0" or full progress counts as new.
			ServerTask(game, 1001)["status"] = 1;
			FetchTasks();
			Assert.True(tasks.IsExistNewTask());
			ServerTask(game, 1001)["prog"] = 4;
			FetchTasks();
			Assert.False(tasks.IsExistNewTask());
			ServerTask(game, 1004)["status"] = 0;
			FetchTasks();
			Assert.True(tasks.IsExistNewTask());

			// The TaskListChange listener hears every list once; a list-change listener only the next list.
			int marks = 0, changes = 0;
			// Two fetches: the TaskListChange event fires on both, the list-change callback only
			// on the first.
			tasks.RegisterEvent(TaskEventEnum.TaskListChange, isNew => marks++);
			tasks.RegistTaskListChangeList(obj => changes++);
			FetchTasks();
			FetchTasks();
			Assert.Equal(2, marks);
			Assert.Equal(1, changes);

			// A repeated task id aborts the parse, so the window does not open.
			game.Server.State["tasks"].Add(JsonMapper.ToObject("{\"task_id\":1001,\"status\":0,\"prog\":0}"));
			game.Click("TaskButton");
			Assert.Null(GameObject.Find("TaskWindow"));
			Assert.Contains("There exist two same task :1001", SceneRunner.Exceptions[0].ToString());
			SceneRunner.Exceptions.Clear();
		}
	}

	[Fact]
	public void TerritoryShowsTheLandAndItsBagGivesTheIncomeOnce()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("TerritoryButton");
			Assert.Equal("Gardener", TestGame.Text("TerritoryWindow", "OwnerLabel"));
			// Inside the territory the title bar shows the territory's count, 6/10, in place of
			// the hunts.
			Assert.Equal("6/10", TestGame.Text("titleWindow", "ChallengeNumLabel"));

			// Holding a plant shows its tips; releasing tweens them away.
			game.Press("Plant0", true);
			Assert.Equal("Iron Nut", TestGame.Text("PlantTips", "PlantNameLabel"));
			Assert.Equal("Lv. 20", TestGame.Text("PlantTips", "PlantGradeLabel"));
			Assert.Equal("x3", TestGame.Text("PlantTips", "StarNumLabel"));
			game.Press("Plant0", false);
			// Half a second after release is enough for the tween to finish and the tips to be
			// destroyed.
			SceneRunner.RunSeconds(0.5f);
			Assert.Null(GameObject.Find("PlantTips"));

			// The reply's money is a string and its honor a number; both are added, shown above the bag.
			TestGame.Find("MoneyBag").transform.localPosition = new Vector3(200, 100, 0);
			game.Click("MoneyBag");
			Assert.Equal(new Vector3(0, 80, -10), TestGame.Find("MoneyBag").transform.Find("hitNumLabel").localPosition);
			// 4800 gold is added, 12000 to 16800.
			Assert.Equal("16800", TestGame.Text("titleWindow", "GoldcoinLabel"));
			Assert.Equal("246", TestGame.Text("titleWindow", "GoldpaperLabel"));
			Assert.Equal("+4800", TestGame.Text("MoneyBag", "hitNumLabel/Label"));
			// Collecting also advances event task 3002 on the server by one.
			Assert.Equal(1, (int)ServerTask(game, 3002)["prog"]);
			// After 2 s the label is gone and the bag is scaled almost to nothing.
			SceneRunner.RunSeconds(2f);
			Transform bag = TestGame.Find("MoneyBag").transform;
			Assert.Equal(0, bag.childCount);
			Assert.True(bag.localScale.x < 0.01f);

			// A second collect is refused with a banner and adds no gold.
			game.Click("MoneyBag");
			Assert.Equal("No income to collect yet", TestGame.Banner());
			Assert.Equal(16800, game.Player.gold_count);
		}
	}

	[Fact]
	public void TerritoryMessagesOfferRevengeOnlyForAttacksOnThePlayer()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("TerritoryButton");
			game.Click("MsgButton");
			// The time reads month-day hour:minute, and the other player's name is coloured red in
			// the [ff0000]...[-] form.
			Assert.Equal("05-01 10:20", TestGame.Text("Msg0", "TimeLabel"));
			Assert.Equal("[ff0000]Thornback[-] raided your territory", TestGame.Text("Msg0", "MsgLabel"));
			// Revenge is offered on Msg1 but not on Msg2, the player's own raid.
			Assert.True(TestGame.Find("Msg1").transform.Find("RevengeButton").gameObject.activeSelf);
			Assert.False(TestGame.Find("Msg2").transform.Find("RevengeButton").gameObject.activeSelf);

			// A message without "|" leaves the labels as they were.
			TerritoryMsgItem item = TestGame.Find("Msg2").GetComponent<TerritoryMsgItem>();
			item.InitTerritoryMsgItem(null, "<10002@Thornback> raided your territory");
			Assert.Equal("05-01 12:20", item.TimeLabel.text);
			Assert.Equal("You raided the territory of [ff0000]Ivy[-]", item.MsgLabel.text);

			// The tips of a plant with soul, then of Thornback's soulless one: no star.
			game.Press("Plant0", true);
			game.Press("Plant0", false);
			// UICamera.Click is expected to return true; revenge loads the attacker's territory
			// and closes the message window.
			Assert.True(UICamera.Click(TestGame.Find("Msg0").transform.Find("RevengeButton").gameObject));
			SceneRunner.RunUntilIdle();
			Assert.Equal("Thornback", TestGame.Text("TerritoryWindow", "OwnerLabel"));
			game.Press("Plant0", true);
			Assert.Equal("No soul", TestGame.Text("PlantTips", "StarNumLabel"));
			Assert.Null(GameObject.Find("Stars"));
			// While visiting, the title bar shows the owner's name; closing the territory restores
			// the player's.
			Assert.Equal("Thornback", TestGame.Text("titleWindow", "NameLabel"));
			Assert.Null(GameObject.Find("MsgWindow"));

			game.Click("CloseButton");
			Assert.Null(GameObject.Find("TerritoryWindow"));
			Assert.Equal("Gardener", TestGame.Text("titleWindow", "NameLabel"));
		}
	}

	[Fact]
	public void ThrowMessageReportsToTheGmAddressOfTheSettings()
	{
		using (TestGame game = new TestGame())
		{
			// Points the GM address at the test server, so the report lands in its gm_status list.
			game.Game.GameSettingManager.GmPath = game.Game.GameSettingManager.ServerPath;
			UnityUtilty.throwMessage("login");
			SceneRunner.RunUntilIdle();
			JsonData report = game.Server.State["gm_status"][0];
			Assert.Equal("login", (string)report["state"]);
			// Besides the given state the report carries os, sid and pf, here "general".
			Assert.Equal("win", (string)report["os"]);
			Assert.Equal("1", (string)report["sid"]);
			Assert.Equal("general", (string)report["pf"]);
		}
	}

	private static UILabel Label()
	{
		return new GameObject("label").AddComponent<UILabel>();
	}

	[Fact]
	public void FormatBigNumRangesAndTheThreeEntryForm()
	{
		using (TestGame game = new TestGame())
		{
			UILabel baseNum = Label(), index = Label(), unit = Label();
			// 12345 is shown as it is; 150000000 gives 1.50 with unit "#" when the flag is false;
			// 3200000000000000 gives 3.20x10, exponent 7, unit E8, since 3.2 × 10^7 × 10^8 = 3.2 ×
			// 10^15.
			UnityUtilty.FormatBigNum(baseNum, index, unit, "12345", true);
			Assert.Equal(new[] { "12345", "", "" }, new[] { baseNum.text, index.text, unit.text });
			UnityUtilty.FormatBigNum(baseNum, index, unit, "150000000", false);
			Assert.Equal(new[] { "1.50", "", "#" }, new[] { baseNum.text, index.text, unit.text });
			UnityUtilty.FormatBigNum(baseNum, index, unit, "3200000000000000", true);
			Assert.Equal(new[] { "3.20x10", "7", "E8" }, new[] { baseNum.text, index.text, unit.text });

			// Three entries: the first in black, then a red " - "; the exponent sits after its text.
			UILabel[] indexes = { Label(), Label(), Label() };
			// An empty third value adds nothing to the text; the first exponent label is placed at
			// x 50.9.
			UnityUtilty.FormatBigNum(baseNum, indexes, new[] { "3200000000000000", "250000000", "" }, 16f);
			Assert.Equal("[000000]3.20x10  E8[FF0000] - 2.50E8", baseNum.text);
			Assert.Equal("[000000]7", indexes[0].text);
			Assert.Equal(50.9f, indexes[0].transform.localPosition.x, 3);
			// Entries after the first are red, so the third entry's exponent reads [FF0000]7.
			UnityUtilty.FormatBigNum(baseNum, indexes, new[] { "3200000000000000", "250000000", "3200000000000000" }, 16f);
			Assert.Equal("[FF0000]7", indexes[2].text);
		}
	}

	[Fact]
	public void GameNameForEachPlatformGroup()
	{
		using (TestGame game = new TestGame())
		{
			// Each platform group is expected to give its own name after "Garden Defense ".
			pvz_plantform[] platforms = { pvz_plantform.sina, pvz_plantform.ids, pvz_plantform.kaixin, pvz_plantform.pps,
				pvz_plantform.UC, pvz_plantform.lorbebex_store, pvz_plantform.XIN_MA_BAN, pvz_plantform.general };
			string[] names = { "Online", "HD", "Friends", "Plus", "Rush", "Plants", "Backyard", "World" };
			for (int i = 0; i < platforms.Length; i++)
			{
				game.Game.PlateForm = platforms[i];
				Assert.Equal("Garden Defense " + names[i], GameNameManager.GetGameName());
			}
		}
	}
}
