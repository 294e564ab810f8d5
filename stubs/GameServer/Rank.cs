// Plain stand-in of the game's server, for running the client here; not a rebuild of it.
// The plants' fighting-power ranking, in pages of 30: State["rank"] holds how many plants are ranked and the owners'
// names; each ranked plant is made from its place, the stronger the higher (fighting, level, quality, soul, skills,
// talents all fall with the rank).
using System;
using System.Collections.Generic;
using LitJson;

public partial class GameServer
{
	private const int RankPageSize = 30;

	/// <summary>
	/// OrganismRankNetData: the ranked plants of page (from 1); a page beyond the last one is empty.
	/// </summary>
	[Route ("/pvz/index.php/rank/OrgFightRank")]
	private JsonData GetOrgFightRank (Dictionary<string, string> form)
	{
		int page = FormInt (form, "page");
		int size = ToInt (State["rank"]["size"]);
		JsonData names = State["rank"]["names"];
		JsonData orgs = NewList ();
		for (int i = Math.Max (0, (page - 1) * RankPageSize); i < Math.Min (size, page * RankPageSize); i++)
		{
			JsonData org = NewObject ();
			org["rank"] = i + 1;
			org["nickname"] = names[i % names.Count];
			org["prototype_id"] = 8 - i % 8;
			org["quality_id"] = Math.Max (1, 13 - i / 8);
			org["grade"] = Math.Max (1, 120 - i);
			org["fighting"] = 400000000 - i * 3500000;
			org["soul"] = Math.Max (0, 12 - i);
			JsonData skills = NewList ();
			for (int s = 0; s < 3 - i % 3; s++)
			{
				JsonData skill = NewObject ();
				skill["id"] = 1 + (i + s * 2) % 6;
				skills.Add (skill);
			}
			org["skills"] = skills;
			JsonData talents = NewList ();
			for (int t = 1; t <= 5 && ToInt (org["soul"]) > 0; t++)
			{
				if ((i + t) % 2 == 0 || t == 1)
				{
					JsonData talent = NewObject ();
					talent["id"] = t;
					talent["level"] = 1 + ToInt (org["soul"]) / 3;
					talents.Add (talent);
				}
			}
			org["tals"] = talents;
			orgs.Add (org);
		}
		JsonData reply = NewObject ();
		reply["orgs"] = orgs;
		return reply;
	}
}
