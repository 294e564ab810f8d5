// Plain stand-in of the game's server, for running the client here; not a rebuild of it.
// The title bar's requests: first pay, premium balance, month card, the VIP daily gift, VIP cards and challenge
// books, computed from State["player"], State["tools"] and the client's VIP table (Config/Vip.xml).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using LitJson;

public partial class GameServer
{
	private const int DaySeconds = 24 * 3600;

	[Route ("/pvz/index.php/user/FirstPay")]
	private JsonData GetFirstPay (Dictionary<string, string> form)
	{
		return PlayerFields ("first_pay");
	}

	[Route ("/pvz/index.php/user/GetRMB")]
	private JsonData GetRmb (Dictionary<string, string> form)
	{
		return PlayerFields ("RMB_count");
	}

	[Route ("/pvz/index.php/user/MonthCardTime")]
	private JsonData GetMonthCardTime (Dictionary<string, string> form)
	{
		return PlayerFields ("month_card_time");
	}

	private JsonData PlayerFields (params string[] fields)
	{
		JsonData reply = NewObject ();
		foreach (string field in fields)
		{
			reply[field] = PlayerInt (field);
		}
		return reply;
	}

	/// <summary>
	/// The day's VIP gift, once (vaward 1 → -2) while VIP lasts: the tools of the player's VIP level (level 0 = 1).
	/// </summary>
	[Route ("/pvz/index.php/user/VipAward")]
	private JsonData GetVipAward (Dictionary<string, string> form)
	{
		if (PlayerInt ("VIP_endtime") <= 0)
		{
			return Error ("You are not a VIP.");
		}
		if (PlayerInt ("vaward") != 1)
		{
			return Error ("The VIP gift was already claimed today.");
		}
		Player["vaward"] = -2;
		XmlElement level = ConfigRow ("Vip.xml", "/Vips/Vip[@level='" + Math.Max (1, PlayerInt ("VIP_level")) + "']");
		JsonData tools = NewList ();
		foreach (string reward in level.GetAttribute ("rewards").Split (';'))
		{
			string[] pair = reward.Split (',');
			int id = int.Parse (pair[0], CultureInfo.InvariantCulture);
			int amount = int.Parse (pair[1], CultureInfo.InvariantCulture);
			AddTool (id, amount);
			tools.Add (Reward (id, amount));
		}
		JsonData reply = NewObject ();
		reply["tools"] = tools;
		return reply;
	}

	/// <summary>
	/// Hunts bought with premium currency: 48 for each 5, 10 for each one left over.
	/// </summary>
	[Route ("/pvz/index.php/shop/BuyChallengeTimes")]
	private JsonData BuyChallengeTimes (Dictionary<string, string> form)
	{
		int num = FormInt (form, "num");
		if (FormInt (form, "type") != 6 || num <= 0)
		{
			return Error ("These challenge times cannot be bought.");
		}
		if (!TakeRmb (num / 5 * 48 + num % 5 * 10))
		{
			return Error ("Not enough diamonds.");
		}
		AddPlayerInt ("hunt_count", num);
		return PlayerFields ("RMB_count", "hunt_count");
	}

	/// <summary>
	/// Uses num of a tool: a challenge book adds 1 hunt (tool 6) or 5 (tool 7), a VIP card adds 30 days (499) or 90 (500).
	/// </summary>
	[Route ("/pvz/index.php/warehouse/UseTool")]
	private JsonData UseTool (Dictionary<string, string> form)
	{
		int id = FormInt (form, "tool_id");
		int num = FormInt (form, "num");
		if ((id != 6 && id != 7 && VipCardDays (id) == 0) || num <= 0)
		{
			return Error ("This tool cannot be used here.");
		}
		if (!TakeTool (id, num))
		{
			return Error ("Not enough tools.");
		}
		if (id == 6 || id == 7)
		{
			AddPlayerInt ("hunt_count", id == 7 ? num * 5 : num);
		}
		else
		{
			AddVipDays (VipCardDays (id) * num);
		}
		return VipState ();
	}

	/// <summary>
	/// Buys one VIP card (499 for 158, 500 for 388) and uses it.
	/// </summary>
	[Route ("/pvz/index.php/shop/BuyVipCard")]
	private JsonData BuyVipCard (Dictionary<string, string> form)
	{
		int id = FormInt (form, "tool_id");
		if (VipCardDays (id) == 0)
		{
			return Error ("No such VIP card.");
		}
		if (!TakeRmb (id == 499 ? 158 : 388))
		{
			return Error ("Not enough diamonds.");
		}
		AddVipDays (VipCardDays (id));
		return VipState ();
	}

	private static int VipCardDays (int toolId)
	{
		return toolId == 499 ? 30 : toolId == 500 ? 90 : 0;
	}

	/// <summary>
	/// VIP time runs on from what is left (from now once it has run out); a new VIP is level 1; the day's gift
	/// can be claimed again, as the client expects after a card.
	/// </summary>
	private void AddVipDays (int days)
	{
		Player["VIP_endtime"] = Math.Max (0, PlayerInt ("VIP_endtime")) + days * DaySeconds;
		Player["VIP_level"] = Math.Max (1, PlayerInt ("VIP_level"));
		Player["vaward"] = 1;
	}

	/// <summary>
	/// AddVipTimeNetData: the player's VIP state, plus the hunt count.
	/// </summary>
	private JsonData VipState ()
	{
		JsonData reply = PlayerFields ("hunt_count", "RMB_count");
		reply["result"] = 1;
		reply["vip_etime"] = PlayerInt ("VIP_endtime");
		reply["vip_level"] = PlayerInt ("VIP_level");
		reply["vip_exp"] = PlayerInt ("VIP_exp");
		reply["vip_upexp"] = PlayerInt ("VIP_upexp");
		return reply;
	}
}
