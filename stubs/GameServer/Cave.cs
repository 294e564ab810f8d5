// Plain stand-in of the game's server, for running the client here; not a rebuild of it.
// The hunting grounds, from State["hunting"]: ground id → its name and monsters.
using System.Collections.Generic;
using LitJson;

public partial class GameServer
{
	/// <summary>
	/// One ground: {"name":..,"monsters":[{"id","name","grade","hp","attack","speed","precision","miss"}]}.
	/// </summary>
	[Route ("/pvz/index.php/cave/GetInfo")]
	private JsonData GetCaveInfo (Dictionary<string, string> form)
	{
		JsonData ground = Field (State["hunting"], FormInt (form, "id").ToString ());
		return ground ?? Error ("no such hunting ground");
	}
}
