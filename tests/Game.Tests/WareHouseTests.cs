/*
 * Drives the warehouse, the tool access window and the world dungeon award window through TestGame
 * clicks, then reads the UI components found by name and the server's JSON state. Cell, BoxBack
 * and Clickable each look up one object by name and return a cell component, a box's back sprite
 * colour or whether a collider is enabled. OpenDungeonFromWarehouse chains four clicks that only
 * work in that order, because each click opens the window that holds the next button. Every test
 * builds its own TestGame in a using block, so changes to server state or player data never carry
 * into the next test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The warehouse, the ways to get a tool, and the world dungeon's award window.
/// </summary>
public class WareHouseTests
{
	private static WareHouseContentButton Cell(int index)
	{
		// Cells are found by name, so the index is the cell's position across all pages of the
		// current tab, not within one page.
		return TestGame.Find("Cell" + index).GetComponent<WareHouseContentButton>();
	}

	private static Color BoxBack(int box)
	{
		// A box's back colour shows its state: white for the one selected and claimable, gray
		// otherwise.
		return TestGame.Find("box" + box).transform.Find("back").GetComponent<UISprite>().color;
	}

	private static bool Clickable(string name)
	{
		// Clickability is read from the collider, because a button with a disabled collider cannot
		// receive clicks.
		return TestGame.Find(name).GetComponent<BoxCollider>().enabled;
	}

	/// <summary>
	/// The award button's window begins on the frame after the server's reply.
	/// </summary>
	private static void OpenAward(TestGame game)
	{
		game.Click("AwardButton");
		SceneRunner.RunFrames(1);
	}

	/// <summary>
	/// Warehouse → tools tab → Time Sand → its world dungeon way: the scene of that way.
	/// </summary>
	private static void OpenDungeonFromWarehouse(TestGame game)
	{
		game.Click("WareHouseButton");
		game.Click("Tools");
		game.Click("Cell3");
		game.Click("Access4");
	}

	[Fact]
	public void WareHouseShowsPlantsAndEachTabRefillsTheCells()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("WareHouseButton");
			Assert.Equal("Lv.12", Cell(1).textLabel.text);
			// The expected fill is 650 / 720, about 0.903, and it is compared to three decimal
			// places.
			Assert.Equal(650f / 720f, Cell(1).HPBar.fillAmount, 3);
			Assert.Equal(game.Game.OrganismManager.GetQulityColorByQualityId(3), Cell(1).background.color);

			game.Click("Tools");
			// Four pages of 12 hold the 40 opened tool cells.
			Assert.Equal(48, TestGame.Find("Content").GetComponentsInChildren<WareHouseContentButton>().Length);
			// Index 39 is the last of the 40 opened tool cells, so it must be unlocked.
			Assert.False(Cell(39).isLock);
			Assert.Equal("Challenge Book", Cell(0).toolName.text);
			Assert.Equal("X3", Cell(0).toolNum.text);
			Assert.Equal("Time Sand", Cell(3).toolName.text);
			// A tool cell keeps the HP bar object but hides it.
			Assert.False(Cell(1).HPBar.gameObject.activeSelf);

			// The one material fills cell 0; cell 1 (an arena plant before) shows no badge.
			game.Click("Material");
			Assert.Equal("Leaf Essence", Cell(0).toolName.text);
			Assert.Null(Cell(1).toolInfo);
			Assert.False(Cell(1).ico_InIco[1].activeSelf);
			game.Click("Gem");
			Assert.Equal("Red Gem", Cell(0).toolName.text);
		}
	}

	[Fact]
	public void PlantCellsAreFilledEmptyOrLockedWithBadgesOnlyWhereThePlantIs()
	{
		using (TestGame game = new TestGame())
		{
			List<OrganismsInfo> plants = game.Game.WareHouseManager.GetOrganismList();
			// Plant 0's hp is set above its max and plant 2's max is set to zero, and both are
			// later expected to draw a full bar of exactly 1.
			plants[0].Hp = "900";
			plants[2].HpMax = "0";
			game.Click("WareHouseButton");

			// 5 plants, 8 opened cells, 12 cells a page.
			Assert.Equal(plants[4], Cell(4).orgInfo);
			Assert.False(Cell(4).isLock);
			Assert.Null(Cell(5).orgInfo);
			Assert.False(Cell(7).isLock);
			Assert.Equal("SmallPageBg2", Cell(7).background.spriteName);
			Assert.True(Cell(8).isLock);
			Assert.Equal("ico_back_lock", Cell(11).background.spriteName);

			Assert.Equal(1f, Cell(0).HPBar.fillAmount);
			Assert.Equal(1f, Cell(2).HPBar.fillAmount);
			Assert.Equal(Color.red, Cell(3).ico_UItexture.color);
			Assert.Equal(Color.white, Cell(2).ico_UItexture.color);

			// 102 arena, 103 territory, 104 cross-server battle, 105 in the garden.
			Assert.Equal(new bool[] { false, true, false, false }, System.Array.ConvertAll(Cell(1).ico_InIco, ico => ico != null));
			// The badge shown is at its full unit scale, not shrunk.
			Assert.Equal(Vector3.one, Cell(1).ico_InIco[1].transform.localScale);
			Assert.NotNull(Cell(2).ico_InIco[2]);
			Assert.NotNull(Cell(3).ico_InIco[3]);
			Assert.NotNull(Cell(4).ico_InIco[0]);
			// Plant 0 is in none of the four places, so every badge slot stays null.
			Assert.Equal(new GameObject[4], Cell(0).ico_InIco);
		}
	}

	[Fact]
	public void ToolCellListsItsWaysAndADungeonWayOpensTheSceneAndClosesTheWarehouse()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("WareHouseButton");
			game.Click("Tools");
			game.Click("Cell3");
			Assert.Equal("Time Sand", TestGame.Text("ToolAccessWindow", "NameLabel"));
			Assert.Equal("Finishes a growing plant's wait at once", TestGame.Text("ToolAccessWindow", "UseResult"));
			// Access rows are named by way id, so Access1 is way 1, whose head sprite is hunt.
			Assert.Equal("hunt", TestGame.Find("Access1").GetComponent<AccessBarInit>().headP.spriteName);
			Assert.Equal("Grassland", TestGame.Text("Access4", "wayName"));

			game.Click("Access4");
			Assert.Equal("Grassland", TestGame.Text("PVZ_window_dungeons", "SenceName"));
			Assert.Equal(1, game.Game.FuBenManager.GetsenceID());
			// GameObject.Find returns null for an object that is inactive or destroyed, so both
			// checks show the two windows are gone after the dungeon opens.
			Assert.Null(GameObject.Find("PVZ_windowWareHouse"));
			Assert.Null(GameObject.Find("ToolAccessWindow"));
		}
	}

	[Fact]
	public void LockedWayRefusesTheLastRowHasNoDividerAndAHuntWayOpensTheGround()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("WareHouseButton");
			game.Click("Tools");
			// Challenge Book: ways 1 (level 1), 3 (level 10) and 7 (level 20); the player is level 12.
			game.Click("Cell0");
			// Every way row but the last shows its divider line.
			Assert.True(TestGame.Find("Access1").transform.Find("line").gameObject.activeSelf);
			Assert.False(TestGame.Find("Access7").transform.Find("line").gameObject.activeSelf);
			// Way 3 needs level 10 and the player is 12, so its level note stays hidden.
			Assert.False(TestGame.Find("Access3").transform.Find("gradeLimit").gameObject.activeSelf);
			Assert.Equal("Needs level 20", TestGame.Text("Access7", "gradeLimit"));

			game.Click("Access7");
			// A way above the player's level only shows the banner and leaves the warehouse open.
			Assert.Equal("Your level is too low for this.", TestGame.Banner());
			Assert.True(TestGame.Find("PVZ_windowWareHouse").activeSelf);

			game.Click("Access1");
			// A hunt way opens the hunting window on its ground, here ground 1 with two monsters.
			Assert.Equal("Sunny Field", TestGame.Text("PVZ_window_hunting", "GroundName"));
			CaveWindow hunt = TestGame.Find("PVZ_window_hunting").GetComponent<CaveWindow>();
			Assert.Equal(1, hunt.groundId);
			Assert.Equal(2, hunt.groundInfo.monsters.Count);
			Assert.Null(GameObject.Find("PVZ_windowWareHouse"));
		}
	}

	[Fact]
	public void ToolWithoutWaysShowsNoAccessAndTheMaskCloses()
	{
		using (TestGame game = new TestGame())
		{
			game.Click("WareHouseButton");
			game.Click("Tools");
			game.Click("Cell1");
			Assert.True(TestGame.Find("NoAccessTool").activeSelf);
			// No Access rows are built under the tabel container for a tool without ways.
			Assert.Null(GameObject.Find("tabel").transform.Find("Access1"));
			game.Click("mask");
			// The mask closes only the access window, and the warehouse below stays open.
			Assert.Null(GameObject.Find("ToolAccessWindow"));
			Assert.True(TestGame.Find("PVZ_windowWareHouse").activeSelf);
		}
	}

	[Fact]
	public void AwardWindowClaimsTheReachedBoxOnce()
	{
		using (TestGame game = new TestGame())
		{
			OpenDungeonFromWarehouse(game);
			OpenAward(game);
			// The completion tab opens first and shows the scene's current points, here 30.
			Assert.Equal("30", TestGame.Text("PVZ_window_dungeonAward", "currentfinish"));
			Assert.Equal("Time Sand", TestGame.Text("root", "0/name"));
			Assert.Equal("SureBtn", TestGame.Find("ButtonAward").GetComponentInChildren<UISlicedSprite>().spriteName);

			game.Click("ButtonAward");
			game.Click("OkButton");
			// The claim must update both sides: the server's count of tool 1 and the client's
			// warehouse copy both read 7.
			Assert.Equal(7, game.Server.ToolAmount(1));
			Assert.Equal(7, game.Game.WareHouseManager.GetMyToolInfoByIDfromWareHouse(1).ToolAmount);
			Assert.Equal(45, game.Game.FuBenManager.AwardState.integral);
			Assert.False(Clickable("ButtonAward"));
			// After the claim the button is off and the tip shows the points still needed for the
			// next box.
			Assert.Equal("15 completion points missing", TestGame.Text("PVZ_window_dungeonAward", "tipsText"));

			// A second claim of the scene's completion reward is refused and gives nothing.
			game.Game.FuBenManager.SendGetAward(1, 1);
			SceneRunner.RunUntilIdle();
			Assert.Equal("Not reached yet", TestGame.Banner());
			Assert.Equal(7, game.Server.ToolAmount(1));
			Assert.Equal(45, GameServer.ToInt(game.Server.State["dungeon"]["scenes"]["1"]["integral"]));
		}
	}

	[Fact]
	public void BoxesFollowEachThreshold()
	{
		using (TestGame game = new TestGame())
		{
			// The test keeps a live reference to the scene's server JSON, so later writes to it
			// change what the next award request returns.
			LitJson.JsonData scene = game.Server.State["dungeon"]["scenes"]["1"];
			OpenDungeonFromWarehouse(game);

			OpenAward(game);
			Assert.Equal(Color.white, BoxBack(0));
			// With 30 points only box 0 is selected; the higher boxes stay gray.
			Assert.Equal(Color.gray, BoxBack(1));
			Assert.Equal(Color.gray, BoxBack(3));

			// Medals: 7 of scene 1's medal tool against the table's 5 / 10 / 20 / 30.
			game.Click("AwardMedal");
			Assert.Equal("7", TestGame.Text("PVZ_window_dungeonAward", "currentfinish"));
			Assert.Equal("Challenge Book", TestGame.Text("root", "0/name"));
			Assert.Equal("30", TestGame.Text("box3", "box4num"));
			Assert.True(Clickable("ButtonAward"));
			// Claimed, the medal tab is redrawn: 7 medals do not reach the next box's 10.
			game.Click("ButtonAward");
			game.Click("OkButton");
			// The server's medal count for the scene reads 10 once the medal box is claimed.
			Assert.Equal(10, GameServer.ToInt(scene["medal"]));
			Assert.False(Clickable("ButtonAward"));
			game.Click("closed");

			// Reopening the window asks the server again, so these new values are what the boxes
			// are drawn from.
			scene["integral"] = 45;
			scene["points"] = 50;
			OpenAward(game);
			Assert.Equal(Color.gray, BoxBack(0));
			Assert.Equal(Color.gray, BoxBack(1));
			// Clicking a box moves the white highlight to it and makes it the one the award button
			// claims.
			game.Click("box1");
			Assert.Equal(Color.white, BoxBack(1));
			Assert.Equal(Color.gray, BoxBack(0));
			Assert.True(Clickable("ButtonAward"));
			// Claimed, the redrawn tab still previews the chosen box.
			game.Click("ButtonAward");
			game.Click("OkButton");
			Assert.Equal("Growth Potion", TestGame.Text("root", "0/name"));
			game.Click("box2");
			// Box 2 is not reached, so selecting it turns the button off.
			Assert.False(Clickable("ButtonAward"));
			game.Click("closed");

			scene["integral"] = 0;
			OpenAward(game);
			// With zero points no box can be clicked or highlighted, and the award button stays
			// off.
			for (int box = 0; box < 4; box++)
			{
				Assert.False(Clickable("box" + box));
				Assert.Equal(Color.gray, BoxBack(box));
			}
			Assert.False(Clickable("ButtonAward"));
			game.Click("closed");

			// No points yet: back on the completion tab box 0's four items still show; box 1 shows its two.
			scene["integral"] = 15;
			scene["points"] = 0;
			// Box 1's entry in the finish award table gets two extra tools, so the count it shows
			// can be told apart from box 0's.
			game.Game.FuBenManager.GetWorldFuBenFinishAwardDict()[1].tools.AddRange(new[] { new RewardToolInfo(3, 1), new RewardToolInfo(4, 1) });
			OpenAward(game);
			game.Click("AwardMedal");
			// Going to the medal tab and back redraws the completion tab from scratch, so the item
			// count shows what a fresh draw of box 0 lists.
			game.Click("AwardFinish");
			Assert.Equal(4, TestGame.Find("root").transform.childCount);
			game.Click("box1");
			Assert.Equal(2, TestGame.Find("root").transform.childCount);
		}
	}
}
