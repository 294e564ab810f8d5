// Plain stand-in of the game's server, for running the client here; not a rebuild of it.
// Territories, computed from State["territory"]: "times" (raids left today) and "lands", an object of owner id →
// {owner (a friend summary; the player's own land takes it from State["player"]), plants (occupying plants; the
// player's own land shows the plants of State["orgInTerritory"]), messages [{time, from, text with {0} for the
// other side}], gold_per_hour, honor_per_hour, collected_at (unix seconds)}. A land's income grows with the time
// since it was last collected (up to 8 hours) and is collected once.
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

public partial class GameServer
{
	private const long MaxIncomeMinutes = 8 * 60;

	/// <summary>
	/// The land of territory_id: owner, raids left, income waiting, occupying plants and the "time|text &lt;id@name&gt;" messages.
	/// </summary>
	[Route ("/pvz/index.php/territory/GetInfo")]
	private JsonData TerritoryInfo (Dictionary<string, string> form)
	{
		int id = FormInt (form, "territory_id");
		JsonData land = Field (State["territory"]["lands"], id.ToString (CultureInfo.InvariantCulture));
		if (land == null)
		{
			return Error ("No such territory");
		}
		bool own = id == PlayerInt ("player_ID");
		JsonData reply = NewObject ();
		reply["owner_id"] = id;
		reply["owner"] = own ? OwnFriendInfo () : land["owner"];
		reply["times"] = ToInt (State["territory"]["times"]);
		int gold, honor;
		Income (land, out gold, out honor);
		reply["income"] = gold + honor;
		reply["plants"] = own ? OwnTerritoryPlants () : land["plants"];
		JsonData messages = NewList ();
		foreach (JsonData message in land["messages"])
		{
			int from = ToInt (message["from"]);
			string time = DateTimeOffset.FromUnixTimeSeconds (ToInt (message["time"])).ToString ("MM-dd HH:mm", CultureInfo.InvariantCulture);
			messages.Add (time + "|" + ToStr (message["text"]).Replace ("{0}", "<" + from + "@" + OwnerName (from) + ">"));
		}
		reply["messages"] = messages;
		return reply;
	}

	/// <summary>
	/// Collects the land's income: money (as text) and honor (as a number) go to the player.
	/// </summary>
	[Route ("/pvz/index.php/territory/GetIncome")]
	private JsonData TerritoryIncome (Dictionary<string, string> form)
	{
		JsonData land = Field (State["territory"]["lands"], FormInt (form, "territory_id").ToString (CultureInfo.InvariantCulture));
		int gold = 0, honor = 0;
		if (land != null)
		{
			Income (land, out gold, out honor);
		}
		if (gold + honor == 0)
		{
			return Error ("No income to collect yet");
		}
		land["collected_at"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds ();
		AddPlayerInt ("gold_count", gold);
		AddPlayerInt ("honour", honor);
		AdvanceTask (3002);
		JsonData reply = NewObject ();
		reply["money"] = gold.ToString (CultureInfo.InvariantCulture);
		reply["honor"] = honor;
		return reply;
	}

	private static void Income (JsonData land, out int gold, out int honor)
	{
		long minutes = Math.Min ((DateTimeOffset.UtcNow.ToUnixTimeSeconds () - ToInt (Field (land, "collected_at"))) / 60, MaxIncomeMinutes);
		gold = (int)(minutes * ToInt (Field (land, "gold_per_hour")) / 60);
		honor = (int)(minutes * ToInt (Field (land, "honor_per_hour")) / 60);
	}

	private string OwnerName (int id)
	{
		if (id == PlayerInt ("player_ID"))
		{
			return ToStr (Player["name"]);
		}
		JsonData land = Field (State["territory"]["lands"], id.ToString (CultureInfo.InvariantCulture));
		return land == null ? id.ToString (CultureInfo.InvariantCulture) : ToStr (land["owner"]["name"]);
	}

	/// <summary>
	/// The player as the client's FriendInfo.
	/// </summary>
	private JsonData OwnFriendInfo ()
	{
		JsonData owner = NewObject ();
		owner["name"] = ToStr (Player["name"]);
		owner["head_id"] = PlayerInt ("head_id");
		owner["level"] = PlayerInt ("level");
		owner["vip_level"] = PlayerInt ("VIP_level");
		owner["vip_end_time"] = PlayerInt ("VIP_endtime");
		return owner;
	}

	/// <summary>
	/// The player's plants placed in the territory, as OccupyTerritoryOrganismInfo.
	/// </summary>
	private JsonData OwnTerritoryPlants ()
	{
		List<string> ids = new List<string> (ToStr (State["orgInTerritory"]).Split (',', StringSplitOptions.RemoveEmptyEntries));
		JsonData plants = NewList ();
		foreach (JsonData plant in State["organisms"])
		{
			if (ids.Contains (ToStr (plant["id"])))
			{
				JsonData info = NewObject ();
				info["orid"] = ToInt (plant["pid"]);
				info["quality"] = ToInt (plant["qualityId"]);
				info["grade"] = ToInt (plant["grade"]);
				info["soul"] = ToInt (Field (plant, "soul"));
				info["fighting"] = FightPower (plant);
				plants.Add (info);
			}
		}
		return plants;
	}
}
