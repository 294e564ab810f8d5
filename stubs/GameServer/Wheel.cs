// Plain stand-in of the game's server, for running the client here; not a rebuild of it.
// The big wheel, computed from State["wheel"]: its rewards, the event's dates, the prices and the waiting free draw.
using System;
using System.Collections.Generic;
using LitJson;

public partial class GameServer
{
	private readonly Random wheelRandom = new Random ();

	private JsonData Wheel
	{
		get { return State["wheel"]; }
	}

	/// <summary>
	/// WheelDataClass.DialInfoInfo: the rewards on the wheel, start and end (Unix seconds), has_free.
	/// </summary>
	[Route ("/pvz/index.php/active/DialInfo")]
	private JsonData DialInfo (Dictionary<string, string> form)
	{
		JsonData reply = NewObject ();
		reply["st"] = ToInt (Wheel["st"]);
		reply["et"] = ToInt (Wheel["et"]);
		reply["has_free"] = ToInt (Wheel["has_free"]);
		JsonData rewards = NewList ();
		foreach (JsonData reward in Wheel["reward"])
		{
			rewards.Add (Reward (ToInt (reward["id"]), ToInt (reward["amount"])));
		}
		reply["reward"] = rewards;
		return reply;
	}

	/// <summary>
	/// WheelDataClass.DialLotteryInfo: type 1 draws once (free while the free draw waits, else the price),
	/// type 2 draws ten times for price_ten. The tools go into the warehouse; balance is the premium currency left.
	/// </summary>
	[Route ("/pvz/index.php/active/DialLottery")]
	private JsonData DialLottery (Dictionary<string, string> form)
	{
		int type = FormInt (form, "type");
		if (type != 1 && type != 2)
		{
			return Error ("unknown draw type " + type);
		}
		bool free = type == 1 && ToInt (Wheel["has_free"]) == 1;
		if (!free && !TakeRmb (ToInt (Wheel[type == 1 ? "price" : "price_ten"])))
		{
			return Error ("Not enough diamonds.");
		}
		if (free)
		{
			Wheel["has_free"] = 0;
		}
		JsonData tools = NewList ();
		for (int i = 0; i < (type == 1 ? 1 : 10); i++)
		{
			JsonData reward = Wheel["reward"][wheelRandom.Next (Wheel["reward"].Count)];
			AddTool (ToInt (reward["id"]), ToInt (reward["amount"]));
			tools.Add (Reward (ToInt (reward["id"]), ToInt (reward["amount"])));
		}
		// The event task of spinning the wheel.
		AdvanceTask (3001);
		JsonData reply = NewObject ();
		reply["tools"] = tools;
		reply["balance"] = PlayerInt ("RMB_count");
		return reply;
	}
}
