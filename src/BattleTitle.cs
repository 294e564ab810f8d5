using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's title bar with the round counter.
/// </summary>
public class BattleTitle : NGUI_windowBase
{
	public void UpdateHuiHe(int huihe, int totalCount)
	{
		throw new NotImplementedException();
	}
}
