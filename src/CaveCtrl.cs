using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Control of the hunting screens.
/// </summary>
public class CaveCtrl : ControlBase
{
	public override string GetControlName()
	{
		return typeof(CaveCtrl).ToString();
	}

	/// <summary>
	/// Run after the title bar opens, when a friend's title info is to be shown; null otherwise.
	/// </summary>
	public Action OnSetCavefriendTitleInfo;

	public void CaveTask(int aimId, Action<GameObject> onFinish)
	{
		throw new NotImplementedException();
	}
}
