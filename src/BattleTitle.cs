using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's title bar with the round counter.
/// </summary>
public class BattleTitle : NGUI_windowBase
{
	public UILabel huiheLabel;

	/// <summary>
	/// huihe counts the side changes so far; as in the total, two of them make one round, so the
	/// counter shows huihe / 2 + 1 of totalCount.
	/// </summary>
	public void UpdateHuiHe(int huihe, int totalCount)
	{
		huiheLabel.text = (huihe / 2 + 1) + " / " + totalCount;
	}
}
