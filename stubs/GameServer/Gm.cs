// Plain stand-in of the game's GM status service, for running the client here; not a rebuild of it.
// UnityUtilty.throwMessage reports the client's state with a GET to /index.php?r=api/loginStatus&state=..; each report
// is kept in State["gm_status"].
using System.Collections.Generic;
using LitJson;

public partial class GameServer
{
	private static readonly string[] gmStatusFields = { "state", "time", "os", "sid", "pf", "mid" };

	[Route ("/index.php", NoCookie = true)]
	private JsonData GmStatus (Dictionary<string, string> form)
	{
		string route;
		if (!form.TryGetValue ("r", out route) || route != "api/loginStatus")
		{
			return Error ("unknown request " + route);
		}
		JsonData report = NewObject ();
		foreach (string field in gmStatusFields)
		{
			string value;
			report[field] = form.TryGetValue (field, out value) ? value : "";
		}
		State["gm_status"].Add (report);
		JsonData reply = NewObject ();
		reply["count"] = State["gm_status"].Count;
		return reply;
	}
}
