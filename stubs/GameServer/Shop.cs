// Plain stand-in of the game's server, for running the client here; not a rebuild of it.
// The growth shop, computed from State["grShop"] (gid → state and seconds left when the server started) and the
// client's table Config/GrowUpStore.xml (copied beside the program) for the prices, reward tools and gold.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using LitJson;

public partial class GameServer
{
	private readonly DateTime shopStart = DateTime.UtcNow;

	private int ShopSecondsGone
	{
		get { return (int)(DateTime.UtcNow - shopStart).TotalSeconds; }
	}

	/// <summary>
	/// sshop: "gid,state,time;" for every entry, time being the seconds left (0 once over).
	/// </summary>
	[Route ("/pvz/index.php/shop/GetGrShop")]
	private JsonData GetGrShop (Dictionary<string, string> form)
	{
		StringBuilder shop = new StringBuilder ();
		foreach (string gid in State["grShop"].Keys)
		{
			JsonData entry = State["grShop"][gid];
			int left = Math.Max (0, ToInt (entry["time"]) - ShopSecondsGone);
			shop.Append (gid).Append (',').Append (ToInt (entry["state"])).Append (',').Append (left).Append (';');
		}
		JsonData reply = NewObject ();
		reply["sshop"] = shop.ToString ();
		return reply;
	}

	/// <summary>
	/// Unlocks the entry gid (1-10): ready to buy for an hour. An entry already there stays as it is.
	/// </summary>
	[Route ("/pvz/index.php/shop/SetGrShop")]
	private JsonData SetGrShop (Dictionary<string, string> form)
	{
		int gid = FormInt (form, "gid");
		if (ShopGoods (gid) == null)
		{
			return Error ("unknown goods " + gid);
		}
		string key = gid.ToString (CultureInfo.InvariantCulture);
		if (!State["grShop"].ContainsKey (key))
		{
			JsonData entry = NewObject ();
			entry["state"] = 1;
			entry["time"] = 3600 + ShopSecondsGone;
			State["grShop"][key] = entry;
		}
		Player["gu_state"] = PlayerInt ("gu_state") | 1 << gid;
		return NewObject ();
	}

	/// <summary>
	/// Buys a ready entry once: takes its price, gives its tools and gold, marks it bought.
	/// </summary>
	[Route ("/pvz/index.php/shop/BuyGrShop")]
	private JsonData BuyGrShop (Dictionary<string, string> form)
	{
		int gid = FormInt (form, "gid");
		string key = gid.ToString (CultureInfo.InvariantCulture);
		XmlElement goods = ShopGoods (gid);
		if (goods == null || !State["grShop"].ContainsKey (key) || ToInt (State["grShop"][key]["state"]) != 1)
		{
			return Error ("These goods cannot be bought.");
		}
		if (!TakeRmb (int.Parse (goods.GetAttribute ("price"), CultureInfo.InvariantCulture)))
		{
			return Error ("Not enough diamonds.");
		}
		foreach (string reward in goods.GetAttribute ("rewards").Split (';', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] pair = reward.Split (',');
			AddTool (int.Parse (pair[0], CultureInfo.InvariantCulture), int.Parse (pair[1], CultureInfo.InvariantCulture));
		}
		AddPlayerInt ("gold_count", int.Parse (goods.GetAttribute ("rewardGold"), CultureInfo.InvariantCulture));
		State["grShop"][key]["state"] = 2;
		JsonData reply = NewObject ();
		reply["balance"] = PlayerInt ("RMB_count");
		return reply;
	}

	/// <summary>
	/// The row of gid in GrowUpStore.xml, or null.
	/// </summary>
	private static XmlElement ShopGoods (int gid)
	{
		return ConfigRow ("GrowUpStore.xml", "/GrowUpStore/Goods[@gid='" + gid + "']");
	}

	/// <summary>
	/// A row of one of the client's tables (src/Resources/Config, copied beside the program), or null.
	/// </summary>
	private static XmlElement ConfigRow (string table, string xpath)
	{
		XmlDocument document = new XmlDocument ();
		document.Load (Path.Combine (AppContext.BaseDirectory, "Config", table));
		return document.SelectSingleNode (xpath) as XmlElement;
	}
}
