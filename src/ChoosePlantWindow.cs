using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The choose-plant window: the enemies, and one cell (GridButton with its plant) per warehouse
/// plant. A click on a cell picks the plant or drops the pick; StartButton starts the battle.
/// </summary>
public class ChoosePlantWindow : NGUI_windowBase
{
	public UILabel enemyLabel;
	public UIGrid plantGrid;
	/// <summary>
	/// One cell: GridButton, children OrgName and OrgHp (UILabel) and Picked (shown when picked).
	/// </summary>
	public GameObject cellTemplate;

	private List<int> chosenIds = new List<int>();

	public void InitChoosePlantWindow(List<OrganismsInfo> plants, List<MonsterInfo> monsters)
	{
		SetWindowCollider();
		chosenIds.Clear();
		List<string> enemies = new List<string>();
		if (monsters != null)
		{
			foreach (MonsterInfo monster in monsters)
			{
				enemies.Add(monster.name + " Lv." + monster.grade);
			}
		}
		enemyLabel.text = string.Join(", ", enemies);
		NGUIManager.ClearUIGrid(plantGrid);
		foreach (OrganismsInfo org in plants)
		{
			GameObject cell = NGUITools.AddChild(plantGrid.gameObject, cellTemplate);
			cell.name = "Plant" + org.Id;
			cell.SetActive(true);
			cell.GetComponent<GridButton>().org = org;
			cell.transform.FindChild("OrgName").GetComponent<UILabel>().text = org.GetOrganismBaseInfo().Name + " Lv." + org.Grade;
			cell.transform.FindChild("OrgHp").GetComponent<UILabel>().text = org.Hp + "/" + org.HpMax;
		}
		plantGrid.repositionNow = true;
	}

	public override void ButtonEventBase(GameObject button)
	{
		GridButton cell = button.GetComponent<GridButton>();
		if (cell != null)
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			bool picked = !chosenIds.Remove(cell.org.Id);
			if (picked)
			{
				chosenIds.Add(cell.org.Id);
			}
			button.transform.FindChild("Picked").gameObject.SetActive(picked);
			return;
		}
		base.ButtonEventBase(button);
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		if (gameObjName == "StartButton")
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			(GameManager.GetInstance().UIControlManager.GetControl<ChoosePlantCtrl>() as ChoosePlantCtrl).StartBattle(chosenIds);
		}
		else if (gameObjName == "CloseButton")
		{
			GameManager.GetInstance().AudioManager.AddSound("button_normal");
			GameManager.GetInstance().UIControlManager.GetControl<ChoosePlantCtrl>().CloseWindow();
			HideWindow(true);
		}
	}
}
