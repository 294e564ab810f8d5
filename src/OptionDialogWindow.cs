using System;
using UnityEngine;

/// <summary>
/// A quantity dialog for using or buying tools: the count runs from the start count to the maximum
/// with +/- and a max button; the buying kinds show price × count. SureButton runs
/// OnClickSureEvent with the count and closes the dialog.
/// </summary>
public class OptionDialogWindow : NGUI_windowBase
{
	public Action<int> OnClickSureEvent;

	public UILabel titleLabel;
	public UITexture iconTexture;
	public UILabel countLabel;
	public UILabel priceLabel;

	private int count;
	private int minCount;
	private int maxCount;
	private int stepCount;
	private int unitPrice;

	public void InitOptionDialogWindow(OptionDialogWindowUseType useType, string toolName, int maxCount, int startCount, int step, MoneyType moneyType, int price, Texture2D icon)
	{
		SetWindowCollider();
		OnClickSureEvent = null;
		titleLabel.text = toolName;
		iconTexture.mainTexture = icon;
		this.maxCount = maxCount;
		minCount = startCount;
		count = startCount;
		stepCount = step;
		unitPrice = price;
		priceLabel.gameObject.SetActive(useType == OptionDialogWindowUseType.UseForBuying || useType == OptionDialogWindowUseType.UseForBuyingAndUsing);
		ShowCount();
	}

	private void ShowCount()
	{
		countLabel.text = count.ToString();
		priceLabel.text = (unitPrice * count).ToString();
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		switch (gameObjName)
		{
			case "AddButton":
				count = Math.Min(count + stepCount, maxCount);
				break;
			case "SubButton":
				count = Math.Max(count - stepCount, minCount);
				break;
			case "MaxButton":
				count = maxCount;
				break;
			case "SureButton":
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
				if (OnClickSureEvent != null)
				{
					OnClickSureEvent(count);
				}
				HideWindow(true);
				return;
			case "CancelButton":
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
				HideWindow(true);
				return;
		}
		ShowCount();
	}
}
