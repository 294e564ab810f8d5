using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A wheel slot that shows its tool's name while held.
/// </summary>
public class WheelToolTips : NGUI_buttonBase
{
	public void SetToolButtonId(int toolId)
	{
		throw new NotImplementedException();
	}
}
