// Plain stand-in of the game's server, for running the client here; not a rebuild of it.
// The world dungeon's award state and claims, computed from State["dungeon"]: per scene the completion points and the
// next completion and medal thresholds (0 = all claimed), and the reward of each threshold.
using System.Collections.Generic;
using System.Globalization;
using LitJson;

public partial class GameServer
{
	/// <summary>
	/// The scene's completion points and next thresholds, as the client's GetAwardState reads them.
	/// </summary>
	[Route ("/pvz/index.php/dungeon/GetInfo")]
	private JsonData GetDungeonInfo (Dictionary<string, string> form)
	{
		JsonData scene = DungeonScene (form);
		if (scene == null)
		{
			return Error ("no such scene");
		}
		JsonData reply = NewObject ();
		reply["points"] = ToInt (scene["points"]);
		reply["integral"] = ToInt (scene["integral"]);
		reply["medal"] = ToInt (scene["medal"]);
		return reply;
	}

	/// <summary>
	/// type 1 claims the next completion reward, type 2 the next medal reward (medals are the tool 643 + scene),
	/// once the player has reached its threshold; the tools are given and the state moves to the next threshold.
	/// </summary>
	[Route ("/pvz/index.php/dungeon/GetAward")]
	private JsonData GetDungeonAward (Dictionary<string, string> form)
	{
		JsonData scene = DungeonScene (form);
		int type = FormInt (form, "type");
		if (scene == null || (type != 1 && type != 2))
		{
			return Error ("no such reward");
		}
		string field = type == 1 ? "integral" : "medal";
		int threshold = ToInt (scene[field]);
		int reached = type == 1 ? ToInt (scene["points"]) : ToolAmount (643 + FormInt (form, "scene"));
		if (threshold == 0)
		{
			return Error ("Every reward has been claimed");
		}
		if (reached < threshold)
		{
			return Error ("Not reached yet");
		}
		JsonData awards = State["dungeon"][type == 1 ? "finish" : "medal"];
		JsonData tools = NewList ();
		foreach (string piece in ToStr (awards[threshold.ToString (CultureInfo.InvariantCulture)]).Split (';'))
		{
			string[] tool = piece.Split (',');
			AddTool (int.Parse (tool[0]), int.Parse (tool[1]));
			tools.Add (Reward (int.Parse (tool[0]), int.Parse (tool[1])));
		}
		int next = 0;
		foreach (string key in awards.Keys)
		{
			int value = int.Parse (key);
			if (value > threshold && (next == 0 || value < next))
			{
				next = value;
			}
		}
		scene[field] = next;
		JsonData reply = GetDungeonInfo (form);
		reply["tools"] = tools;
		return reply;
	}

	private JsonData DungeonScene (Dictionary<string, string> form)
	{
		return Field (State["dungeon"]["scenes"], FormInt (form, "scene").ToString (CultureInfo.InvariantCulture));
	}
}
