using UnityEngine;

/// <summary>
/// The battle window: the title bar, the battle root that holds the fighters, and the result
/// panel. Its buttons go to BattleManager and BattleCtrl: SkipButton skips the replay, the
/// result's ReplayButton plays the battle again, its CloseButton closes the battle.
/// </summary>
public class BattleWindow : NGUI_windowBase
{
	public BattleTitle title;
	public GameObject battleRoot;
	/// <summary>
	/// One fighter: PVZ_organisms_ctrl with its name and hp labels.
	/// </summary>
	public GameObject fighterTemplate;
	public GameObject fightLabel;
	public GameObject skipButton;
	public GameObject resultPanel;
	public GameObject winLabel;
	public GameObject loseLabel;
	public UIGrid rewardGrid;
	public UIGrid plantGrid;
	/// <summary>
	/// One result row: children RowName and RowValue (UILabel).
	/// </summary>
	public GameObject rowTemplate;

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		if (gameObjName == "SkipButton")
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().BattleManager.SkipBattle();
		}
		else if (gameObjName == "ReplayButton")
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().BattleManager.ReStartPlayBattle();
		}
		else if (gameObjName == "CloseButton")
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			(GameManager.GetInstance().UIControlManager.GetControl<BattleCtrl>() as BattleCtrl).CloseBattleWindow();
		}
	}

	/// <summary>
	/// A row of the grid named name, showing text and value.
	/// </summary>
	public void AddRow(UIGrid grid, string name, string text, string value)
	{
		GameObject row = NGUITools.AddChild(grid.gameObject, rowTemplate);
		row.name = name;
		row.SetActive(true);
		row.transform.FindChild("RowName").GetComponent<UILabel>().text = text;
		row.transform.FindChild("RowValue").GetComponent<UILabel>().text = value;
		grid.repositionNow = true;
	}
}
