using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Confirms a free, single or ten draw of the wheel.
/// </summary>
public class WheelTipsWnidow : NGUI_windowBase
{
	public void SetFatherWindow(NGUI_windowBase father)
	{
		throw new NotImplementedException();
	}

	public void GetDialLotteryInfoDate(WheelDataClass.DialLotteryInfo info)
	{
		throw new NotImplementedException();
	}

	public void InitTwiceWindow()
	{
		throw new NotImplementedException();
	}

	public void InitWheelGratisWnidow()
	{
		throw new NotImplementedException();
	}

	public void InitWheelOnceWnidow()
	{
		throw new NotImplementedException();
	}
}
