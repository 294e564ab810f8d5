using UnityEngine;

/// <summary>
/// The world dungeon window of the scene FuBenManager plays: its name, and the award button that
/// opens the completion and medal rewards with the server's state.
/// </summary>
public class FuBenWorldWindow : NGUI_windowBase
{
	public UILabel senceName;

	public void InitSence(int senceId)
	{
		senceName.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenName" + senceId);
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		switch (gameObjName)
		{
			case "AwardButton":
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
				FuBenManager fuBenManager = GameManager.GetInstance().FuBenManager;
				fuBenManager.RequestWorldFuBenInfo(fuBenManager.GetsenceID(), delegate(object obj)
				{
					PVZ_window_dungeonAward awardWindow = GameManager.GetInstance().NGUIManager.OpenWindow<PVZ_window_dungeonAward>("PVZ_window_dungeonAward");
					awardWindow.AwardState = fuBenManager.AwardState;
					awardWindow.Progressbarvalue = fuBenManager.FinishPoints;
					awardWindow.InitAllData();
				});
				break;
			case "CloseButton":
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
				HideWindow(true);
				break;
		}
	}
}
