using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem mine window.
/// </summary>
public class JewelMineWindow : NGUI_windowBase
{
	public void SetJewelMineGateInfor(JewelMineControl control, NetRequestNode node)
	{
		throw new NotImplementedException();
	}
}
