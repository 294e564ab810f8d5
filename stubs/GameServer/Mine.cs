// Plain stand-in of the game's server, for running the client here; not a rebuild of it.
// The gem mine (zombie/...), computed from State["mine"]: a gate of three zombies per level, each beat takes one
// attempt and one hp and gives ore (a kill adds a gem, a special zombie multiplies both); killing the last zombie
// gives the level's clear reward and builds the next gate. Extra attempts cost gold paper, up to a limit.
using System.Collections.Generic;
using LitJson;

public partial class GameServer
{
	private const int OreId = 24;

	private JsonData Mine
	{
		get { return State["mine"]; }
	}

	private int MineInt (string field)
	{
		return ToInt (Field (Mine, field));
	}

	/// <summary>
	/// The zombies of the current level; a level without them gets its gate built: hp 2 + level, the last one special.
	/// </summary>
	private JsonData Zombies ()
	{
		if (!Mine.ContainsKey ("zombies"))
		{
			int level = MineInt ("level");
			JsonData zombies = NewList ();
			for (int pos = 0; pos < 3; pos++)
			{
				JsonData zombie = NewObject ();
				zombie["id"] = level * 10 + pos;
				zombie["picid"] = 1 + (level + pos) % 3;
				zombie["pos"] = pos;
				zombie["maxHp"] = 2 + level;
				zombie["hp"] = 2 + level;
				zombie["isSpecial"] = pos == 2 ? 1 : 0;
				zombie["direction"] = pos % 2;
				zombies.Add (zombie);
			}
			Mine["zombies"] = zombies;
		}
		return Mine["zombies"];
	}

	/// <summary>
	/// The clear reward of a level: one gem (they take turns by level) and ore.
	/// </summary>
	private static JsonData LevelReward (int level)
	{
		JsonData rewards = NewList ();
		rewards.Add (Reward (51 + (level - 1) % 5, 1));
		rewards.Add (Reward (OreId, 5 * level));
		return rewards;
	}

	private JsonData GiveRewards (JsonData rewards)
	{
		foreach (JsonData reward in rewards)
		{
			AddTool (ToInt (reward["id"]), ToInt (reward["amount"]));
		}
		return rewards;
	}

	/// <summary>
	/// JewelMineGateInfo.
	/// </summary>
	[Route ("/pvz/index.php/zombie/GetInfo")]
	private JsonData GetMineInfo (Dictionary<string, string> form)
	{
		JsonData reply = NewObject ();
		reply["level"] = MineInt ("level");
		reply["count"] = MineInt ("count");
		reply["canBuyCount"] = MineInt ("buyLimit") - MineInt ("bought");
		reply["maxMultiple"] = MineInt ("maxMultiple");
		reply["zombies"] = Zombies ();
		reply["levelReward"] = LevelReward (MineInt ("level"));
		return reply;
	}

	/// <summary>
	/// JewelMineZombieBeatInfo; the rewards are added to the player's tools.
	/// </summary>
	[Route ("/pvz/index.php/zombie/Beat")]
	private JsonData BeatZombie (Dictionary<string, string> form)
	{
		int id = FormInt (form, "zombie_id");
		JsonData zombie = null;
		bool allDead = true;
		foreach (JsonData each in Zombies ())
		{
			if (ToInt (each["id"]) == id && ToInt (each["hp"]) > 0)
			{
				zombie = each;
			}
			else if (ToInt (each["hp"]) > 0)
			{
				allDead = false;
			}
		}
		if (zombie == null)
		{
			return Error ("That zombie is not there.");
		}
		if (MineInt ("count") <= 0)
		{
			return Error ("No attempts left.");
		}
		Mine["count"] = MineInt ("count") - 1;
		zombie["hp"] = ToInt (zombie["hp"]) - 1;

		JsonData reply = NewObject ();
		int multiple = ToInt (zombie["isSpecial"]) == 1 ? MineInt ("maxMultiple") : 1;
		bool death = ToInt (zombie["hp"]) == 0;
		JsonData beatReward = NewList ();
		beatReward.Add (Reward (OreId, multiple));
		if (death)
		{
			beatReward.Add (Reward (51 + id % 5, multiple));
		}
		reply["beatReward"] = GiveRewards (beatReward);
		reply["multiple"] = multiple;
		reply["isDeath"] = death ? 1 : 0;
		reply["isFirst"] = MineInt ("firstBeat");
		reply["firstReward"] = MineInt ("firstBeat") == 1 ? GiveRewards (Mine["firstReward"]) : NewList ();
		Mine["firstBeat"] = 0;
		reply["isLevelUp"] = death && allDead ? 1 : 0;
		reply["upReward"] = death && allDead ? GiveRewards (LevelReward (MineInt ("level"))) : NewList ();
		if (death && allDead)
		{
			Mine["level"] = MineInt ("level") + 1;
			Mine.Remove ("zombies");
		}
		return reply;
	}

	/// <summary>
	/// Buys num attempts at the price each; refused beyond the limit or without the gold paper.
	/// Reply: the attempts, how many more can be bought and the gold paper left.
	/// </summary>
	[Route ("/pvz/index.php/zombie/BuyCount")]
	private JsonData BuyMineCount (Dictionary<string, string> form)
	{
		int num = FormInt (form, "num");
		if (num <= 0 || num > MineInt ("buyLimit") - MineInt ("bought"))
		{
			return Error ("No more attempts can be bought.");
		}
		if (!TakeRmb (num * MineInt ("price")))
		{
			return Error ("Not enough gold paper.");
		}
		Mine["count"] = MineInt ("count") + num;
		Mine["bought"] = MineInt ("bought") + num;
		JsonData reply = NewObject ();
		reply["count"] = MineInt ("count");
		reply["canBuyCount"] = MineInt ("buyLimit") - MineInt ("bought");
		reply["balance"] = PlayerInt ("RMB_count");
		return reply;
	}
}
