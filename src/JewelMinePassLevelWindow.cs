using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem mine level-clear window.
/// </summary>
public class JewelMinePassLevelWindow : NGUI_windowBase
{
	public List<RewardToolInfo> awardtoolList;
}
