using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A quantity dialog for using or buying tools.
/// </summary>
public class OptionDialogWindow : NGUI_windowBase
{
	public Action<int> OnClickSureEvent;

	public void InitOptionDialogWindow(OptionDialogWindowUseType useType, string toolName, int maxCount, int startCount, int step, MoneyType moneyType, int price, Texture2D icon)
	{
		throw new NotImplementedException();
	}
}
