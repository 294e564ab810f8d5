using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Control of the talent window.
/// </summary>
public class TalentWindowControl : ControlBase
{
	public override string GetControlName()
	{
		return typeof(TalentWindowControl).ToString();
	}

	/// <summary>
	/// Set when the gem mine is entered from the talent window, so the mine closes that window.
	/// </summary>
	public bool IsFormTalentWin;
}
