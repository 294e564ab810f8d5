using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 领地窗口: one land with its owner, its money bag, the plants occupying it (holding one shows its
/// tips) and, behind MsgButton, its messages.
/// </summary>
public class TerritoryWindow : NGUI_windowBase
{
	public UILabel ownerLabel;
	public TerritoryMoneyBag moneyBag;
	public UIGrid plantGrid;
	/// <summary>
	/// One plant: a UITexture with a collider.
	/// </summary>
	public GameObject plantTemplate;
	public TerritoryPlantTipsWindow plantTips;
	/// <summary>
	/// The messages window; a revenge row closes it.
	/// </summary>
	public NGUI_windowBase msgWindow;
	public UIGrid msgGrid;
	public GameObject msgTemplate;

	public void InitTerritoryWindow(TerritoryInfoNetData land)
	{
		ownerLabel.text = land.owner.name;
		if (land.income > 0)
		{
			moneyBag.ShowMoneyBag(land.owner_id);
		}
		else
		{
			moneyBag.HideMoneyBag();
		}

		// initPanel moved the tips beside a plant of the last land; they stay when its rows go.
		plantTips.transform.parent = transform;
		NGUIManager.ClearUIGrid(plantGrid);
		for (int i = 0; i < land.plants.Count; i++)
		{
			OccupyTerritoryOrganismInfo plant = land.plants[i];
			GameObject row = NGUITools.AddChild(plantGrid.gameObject, plantTemplate);
			row.name = "Plant" + i;
			row.SetActive(true);
			row.GetComponent<UITexture>().mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(plant.orid);
			UIEventListener.Get(row).onPress = (go, isPressed) =>
			{
				if (isPressed)
				{
					plantTips.initPanel(go, plant);
					plantTips.ShowTips();
				}
				else
				{
					plantTips.HideTips();
				}
			};
		}
		plantGrid.repositionNow = true;

		NGUIManager.ClearUIGrid(msgGrid);
		for (int i = 0; i < land.messages.Count; i++)
		{
			GameObject row = NGUITools.AddChild(msgGrid.gameObject, msgTemplate);
			row.name = "Msg" + i;
			row.SetActive(true);
			row.GetComponent<TerritoryMsgItem>().InitTerritoryMsgItem(msgWindow, land.messages[i]);
		}
		msgGrid.repositionNow = true;
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		switch (gameObjName)
		{
			case "MsgButton":
				msgWindow.gameObject.SetActive(true);
				break;
			case "CloseMsgButton":
				msgWindow.HideWindow(true);
				break;
			case "CloseButton":
				GameManager.GetInstance().UIControlManager.GetControl<TerritoryControl>().CloseWindow();
				break;
		}
	}
}
