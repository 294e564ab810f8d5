using System.Collections;
using UnityEngine;

/// <summary>
/// The hunting screen of one ground: its name and the FightButton that starts a hunt against
/// the ground's monsters.
/// </summary>
public class CaveWindow : NGUI_windowBase
{
	public UILabel groundName;

	public int groundId;
	public HuntGroundInfo groundInfo;

	public void InitCaveWindow(int id, HuntGroundInfo info)
	{
		groundId = id;
		groundInfo = info;
		groundName.text = info.name;
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		if (gameObjName == "CloseButton")
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			HideWindow(true);
		}
		else if (gameObjName == "FightButton")
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			NetWorkManager net = GameManager.GetInstance().NetWorkManager;
			Hashtable hash = new Hashtable();
			hash.Add("id", groundId);
			hash.Add("pvz_ios_cookie", net.PVZ_Cookie);
			// The server takes a hunt for the battle it reports.
			GameManager.GetInstance().BattleManager.OnStartBattleEvent = delegate(object obj)
			{
				GameManager.GetInstance().PlayerManager.playerInfo.hunt_count -= 1;
				GameManager.GetInstance().BattleManager.OnStartBattleEvent = null;
			};
			GameManager.GetInstance().BattleManager.InitBattle(BattleType.Myhunt, net.ServerPath + "/pvz/index.php/cave/Fight", hash, groundInfo.monsters, null);
		}
	}
}
