using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Control of the territory screens.
/// </summary>
public class TerritoryControl : ControlBase
{
	public override string GetControlName()
	{
		return typeof(TerritoryControl).ToString();
	}

	public void GoToTerritoryLand(int territoryId)
	{
		throw new NotImplementedException();
	}

	public void RequestGetRewardFromTerritory(int territoryPlayerId, Action<object> onFinish)
	{
		throw new NotImplementedException();
	}
}
