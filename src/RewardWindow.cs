using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the tools a player gets; OK runs OnClickOkEvent.
/// </summary>
public class RewardWindow : NGUI_windowBase
{
	public Action OnClickOkEvent;

	public void InitRewadWindow(List<RewardToolInfo> rewards, object unused, bool isAward)
	{
		throw new NotImplementedException();
	}
}
