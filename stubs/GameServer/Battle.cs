// Plain stand-in of the game's server, for running the client here; not a rebuild of it.
// Hunt battles: the chosen plants of State["organisms"] fight a ground's monsters (State["hunting"]) step by step;
// a won battle's tools (State["battle"]["winTools"]) wait in State["battle"]["pending"] for one reward/Lottery.
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

public partial class GameServer
{
	private const int MaxBattleRounds = 20;

	/// <summary>
	/// One fighter: its stats, its hp during the battle, and the plant of the state (null for a monster).
	/// </summary>
	private class Fighter
	{
		public JsonData Plant;
		public int Id, Hp, Attack, Speed, Precision, Miss;
	}

	private static Fighter NewFighter (JsonData data, JsonData plant)
	{
		Fighter fighter = new Fighter ();
		fighter.Plant = plant;
		fighter.Id = ToInt (data["id"]);
		fighter.Hp = ToInt (data["hp"]);
		fighter.Attack = ToInt (data["attack"]);
		fighter.Speed = ToInt (data["speed"]);
		fighter.Precision = ToInt (data["precision"]);
		fighter.Miss = ToInt (data["miss"]);
		return fighter;
	}

	/// <summary>
	/// A side entry of the report (BattleSideOrgInfo): plants by prototype, monsters by name.
	/// </summary>
	private static JsonData SideEntry (JsonData data, bool isPlant)
	{
		JsonData entry = NewObject ();
		entry["id"] = ToInt (data["id"]);
		entry["pid"] = isPlant ? ToInt (data["pid"]) : 0;
		entry["name"] = isPlant ? "" : ToStr (data["name"]);
		entry["grade"] = ToInt (data["grade"]);
		entry["qualityId"] = isPlant ? ToInt (data["qualityId"]) : 0;
		entry["hp"] = ToStr (data["hp"]);
		entry["hpMax"] = ToStr (isPlant ? data["hpMax"] : data["hp"]);
		return entry;
	}

	private JsonData FindPlant (string id)
	{
		foreach (JsonData plant in State["organisms"])
		{
			if (ToStr (plant["id"]) == id)
			{
				return plant;
			}
		}
		return null;
	}

	private static string[] Ids (Dictionary<string, string> form, string key)
	{
		string ids;
		form.TryGetValue (key, out ids);
		return (ids ?? "").Split (',', StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// A hunt (form: id = ground, orgs = "a,b" the chosen plants): each round the side with the fastest fighter
	/// goes first, every living fighter by speed hits the first living enemy (a hit when a draw under
	/// precision + the target's miss falls below precision), until a side is dead or 20 rounds are over.
	/// Replies the BattleFightReport; stores the plants' hp and counts the hunt.
	/// </summary>
	[Route ("/pvz/index.php/cave/Fight")]
	private JsonData HuntFight (Dictionary<string, string> form)
	{
		int groundId = FormInt (form, "id");
		JsonData ground = Field (State["hunting"], groundId.ToString (CultureInfo.InvariantCulture));
		if (ground == null)
		{
			return Error ("no such hunting ground");
		}
		if (PlayerInt ("hunt_count") <= 0)
		{
			return Error ("No hunts left today.");
		}
		JsonData report = NewObject ();
		report["assailants"] = NewList ();
		report["defenders"] = NewList ();
		report["proceses"] = NewList ();
		List<Fighter> plants = new List<Fighter> ();
		foreach (string id in Ids (form, "orgs"))
		{
			JsonData plant = FindPlant (id);
			if (plant == null || ToInt (plant["hp"]) <= 0)
			{
				return Error ("This plant cannot fight.");
			}
			plants.Add (NewFighter (plant, plant));
			report["assailants"].Add (SideEntry (plant, true));
		}
		if (plants.Count == 0)
		{
			return Error ("Choose the plants that fight.");
		}
		List<Fighter> monsters = new List<Fighter> ();
		foreach (JsonData monster in ground["monsters"])
		{
			monsters.Add (NewFighter (monster, null));
			report["defenders"].Add (SideEntry (monster, false));
		}

		Comparison<Fighter> bySpeed = (a, b) => b.Speed.CompareTo (a.Speed);
		plants.Sort (bySpeed);
		monsters.Sort (bySpeed);
		List<Fighter> order = new List<Fighter> ();
		bool plantsFirst = plants[0].Speed >= monsters[0].Speed;
		order.AddRange (plantsFirst ? plants : monsters);
		order.AddRange (plantsFirst ? monsters : plants);
		Random random = new Random (groundId * 1000 + PlayerInt ("hunt_count"));
		for (int round = 0; round < MaxBattleRounds && plants.Exists (f => f.Hp > 0) && monsters.Exists (f => f.Hp > 0); round++)
		{
			foreach (Fighter fighter in order)
			{
				Fighter target = (fighter.Plant != null ? monsters : plants).Find (f => f.Hp > 0);
				if (fighter.Hp <= 0 || target == null)
				{
					continue;
				}
				if (random.Next (fighter.Precision + target.Miss) < fighter.Precision)
				{
					target.Hp = Math.Max (0, target.Hp - fighter.Attack);
				}
				JsonData step = NewObject ();
				step["assailant"] = NewObject ();
				step["assailant"]["id"] = fighter.Id;
				step["assailant"]["type"] = fighter.Plant != null ? "assailant" : "defender";
				JsonData defender = NewObject ();
				defender["id"] = target.Id;
				defender["hp"] = target.Hp.ToString (CultureInfo.InvariantCulture);
				step["defenders"] = NewList ();
				step["defenders"].Add (defender);
				report["proceses"].Add (step);
			}
		}

		foreach (Fighter plant in plants)
		{
			plant.Plant["hp"] = plant.Hp.ToString (CultureInfo.InvariantCulture);
		}
		AddPlayerInt ("hunt_count", -1);
		bool won = !monsters.Exists (f => f.Hp > 0);
		report["is_winning"] = won ? 1 : 0;
		// The daily hunt task and, for a win, the growth task of won hunts.
		AdvanceTask (2001);
		if (State["battle"].ContainsKey ("pending"))
		{
			State["battle"].Remove ("pending");
		}
		if (won)
		{
			AdvanceTask (1003);
			JsonData pending = NewList ();
			foreach (JsonData tool in State["battle"]["winTools"])
			{
				pending.Add (Reward (ToInt (tool["id"]), ToInt (tool["amount"])));
			}
			State["battle"]["pending"] = pending;
		}
		return report;
	}

	/// <summary>
	/// The listed plants' state after a battle (form: org_ids = "a,b"), as WareHouseOrgInfo.
	/// </summary>
	[Route ("/pvz/index.php/warehouse/BattleOrgInfo")]
	private JsonData BattleOrgInfo (Dictionary<string, string> form)
	{
		JsonData orgs = NewList ();
		foreach (string id in Ids (form, "org_ids"))
		{
			JsonData plant = FindPlant (id);
			if (plant != null)
			{
				orgs.Add (WareHouseOrg (plant)["orgInfo"]);
			}
		}
		JsonData reply = NewObject ();
		reply["orgs"] = orgs;
		return reply;
	}

	/// <summary>
	/// The last battle's reward, once: its tools are added to State's tools.
	/// </summary>
	[Route ("/pvz/index.php/reward/Lottery")]
	private JsonData BattleLottery (Dictionary<string, string> form)
	{
		JsonData pending = Field (State["battle"], "pending");
		if (pending == null)
		{
			return Error ("No battle reward to draw.");
		}
		State["battle"].Remove ("pending");
		foreach (JsonData tool in pending)
		{
			AddTool (ToInt (tool["id"]), ToInt (tool["amount"]));
		}
		JsonData reply = NewObject ();
		reply["tools"] = pending;
		return reply;
	}
}
