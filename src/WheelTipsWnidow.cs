using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Confirms a free, single or ten draw of the wheel and shows its price; the confirm sends the
/// draw, and the control hands the result back through SetDialLotteryInfo.
/// </summary>
public class WheelTipsWnidow : NGUI_windowBase
{
	public UILabel tipsLabel;

	/// <summary>
	/// The questions of the three draws; {0} is the price.
	/// </summary>
	public string freeText;
	public string onceText;
	public string tenText;

	/// <summary>
	/// The premium-currency prices of one draw and of ten draws.
	/// </summary>
	public int oncePrice;
	public int tenPrice;

	private WheelWindow fatherWindow;

	/// <summary>
	/// 1 single (or free) draw, 2 ten draws.
	/// </summary>
	private int drawType;

	public void SetFatherWindow(WheelWindow father)
	{
		fatherWindow = father;
	}

	/// <summary>
	/// The wheel window spins to the first tool of the result and then lists all of them.
	/// </summary>
	public void SetDialLotteryInfo(WheelDataClass.DialLotteryInfo info)
	{
		fatherWindow.SetDialLotteryInfo(info);
	}

	public void InitTwiceWindow()
	{
		InitTips(2, string.Format(tenText, tenPrice));
	}

	public void InitWheelGratisWnidow()
	{
		InitTips(1, freeText);
	}

	public void InitWheelOnceWnidow()
	{
		InitTips(1, string.Format(onceText, oncePrice));
	}

	private void InitTips(int type, string text)
	{
		SetWindowCollider();
		drawType = type;
		tipsLabel.text = text;
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		switch (gameObjName)
		{
			case "ConfirmButton":
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
				HideWindow(true);
				WheelWindowControl control = GameManager.GetInstance().UIControlManager.GetControl<WheelWindowControl>() as WheelWindowControl;
				control.RequestGetLotteryToolInfo(drawType);
				break;
			case "CancelButton":
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
				HideWindow(true);
				break;
		}
	}
}
