// Plain stand-in of the game's server, for running the client here; not a rebuild of it.
// Player info and warehouse replies, computed from State["player"], State["tools"] and State["organisms"].
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using LitJson;

public partial class GameServer
{
	/// <summary>
	/// WareHouseOrgInfo's text stats, stored under the same names in each plant of State["organisms"].
	/// </summary>
	private static readonly string[] orgInfoFields = { "id", "pid", "attack", "miss", "speed", "hp", "hpMax", "grade", "experience", "maxExperience", "minExperience", "precision", "qualityId" };

	/// <summary>
	/// The fighting stats; the formation ("comp") stats are the plant's own ones, with max hp.
	/// </summary>
	private static readonly string[] fightFields = { "speed", "hp", "attack", "precision", "miss" };

	/// <summary>
	/// The player record (PlayerDataClass.PlayerInfo's fields), all of State["player"] but the cookie.
	/// </summary>
	[Route ("/pvz/index.php/user/GetInfo")]
	private JsonData GetPlayerInfo (Dictionary<string, string> form)
	{
		JsonData info = NewObject ();
		foreach (string key in Player.Keys)
		{
			if (key != "cookie")
			{
				info[key] = Player[key];
			}
		}
		return info;
	}

	/// <summary>
	/// WareHouseData: tools packed "id,amount;", the plants as WareHouseOrg, where plants are placed, grid sizes.
	/// </summary>
	[Route ("/pvz/index.php/warehouse/GetInfo")]
	private JsonData GetWareHouseInfo (Dictionary<string, string> form)
	{
		JsonData reply = NewObject ();
		StringBuilder tools = new StringBuilder ();
		foreach (string id in State["tools"].Keys)
		{
			int amount = ToInt (State["tools"][id]);
			if (amount > 0)
			{
				tools.Append (id).Append (',').Append (amount.ToString (CultureInfo.InvariantCulture)).Append (';');
			}
		}
		reply["tools"] = tools.ToString ();
		JsonData organisms = NewList ();
		foreach (JsonData plant in State["organisms"])
		{
			organisms.Add (WareHouseOrg (plant));
		}
		reply["organisms"] = organisms;
		reply["orgInArena"] = ToStr (State["orgInArena"]);
		reply["orgInTerritory"] = ToStr (State["orgInTerritory"]);
		reply["orgInServerbattle"] = ToStr (State["orgInServerbattle"]);
		reply["orgGridNum"] = ToInt (State["orgGridNum"]);
		reply["toolGridNum"] = ToInt (State["toolGridNum"]);
		return reply;
	}

	/// <summary>
	/// One plant of the state as the client's WareHouseOrg.
	/// </summary>
	private static JsonData WareHouseOrg (JsonData plant)
	{
		JsonData orgInfo = NewObject ();
		foreach (string field in orgInfoFields)
		{
			orgInfo[field] = ToStr (Field (plant, field));
		}
		orgInfo["gradenId"] = ToInt (Field (plant, "gradenId"));
		orgInfo["pullulation"] = ToInt (Field (plant, "pullulation"));
		foreach (string field in fightFields)
		{
			string comp = "comp" + char.ToUpperInvariant (field[0]) + field.Substring (1);
			orgInfo[comp] = ToStr (Field (plant, field == "hp" ? "hpMax" : field));
		}
		orgInfo["fightPower"] = FightPower (plant).ToString (CultureInfo.InvariantCulture);

		JsonData soulTalent = NewObject ();
		foreach (string field in fightFields)
		{
			string name = char.ToUpperInvariant (field[0]) + field.Substring (1);
			soulTalent["soul" + name] = ToInt (Field (plant, "soul" + name)).ToString (CultureInfo.InvariantCulture);
			soulTalent["talent" + name] = ToInt (Field (plant, "talent" + name)).ToString (CultureInfo.InvariantCulture);
		}
		soulTalent["soul"] = ToInt (Field (plant, "soul"));
		JsonData talentLevels = NewList ();
		JsonData talents = Field (plant, "talentLevels");
		if (talents != null)
		{
			foreach (JsonData talent in talents)
			{
				JsonData level = NewObject ();
				level["id"] = ToStr (talent["id"]);
				level["level"] = ToStr (talent["level"]);
				talentLevels.Add (level);
			}
		}
		soulTalent["talentLevels"] = talentLevels;

		JsonData org = NewObject ();
		org["orgInfo"] = orgInfo;
		org["skillInfo"] = ToStr (Field (plant, "skillInfo"));
		org["soulTalentInfo"] = soulTalent;
		return org;
	}

	/// <summary>
	/// A plant's fighting power: attack ×4 + max hp + (speed + precision + miss) ×2, soul and talent bonuses included.
	/// </summary>
	public static int FightPower (JsonData plant)
	{
		int power = 0;
		foreach (string field in fightFields)
		{
			string name = char.ToUpperInvariant (field[0]) + field.Substring (1);
			int value = ToInt (Field (plant, field == "hp" ? "hpMax" : field)) + ToInt (Field (plant, "soul" + name)) + ToInt (Field (plant, "talent" + name));
			power += value * (field == "attack" ? 4 : field == "hp" ? 1 : 2);
		}
		return power;
	}
}
