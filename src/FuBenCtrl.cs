using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Control of the world dungeon screens.
/// </summary>
public class FuBenCtrl : ControlBase
{
	public override string GetControlName()
	{
		return typeof(FuBenCtrl).ToString();
	}

	public void FuBenWorldTask(int aimId, Action<GameObject> onFinish)
	{
		throw new NotImplementedException();
	}
}
