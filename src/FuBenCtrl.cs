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

	/// <summary>
	/// Opens the world dungeon screen of scene aimId; onFinish gets the screen.
	/// </summary>
	public void FuBenWorldTask(int aimId, Action<GameObject> onFinish)
	{
		GameManager.GetInstance().FuBenManager.SetsenceID(aimId);
		FuBenWorldWindow window = GameManager.GetInstance().NGUIManager.OpenWindow<FuBenWorldWindow>("PVZ_window_dungeons");
		window.InitSence(aimId);
		onFinish(window.gameObject);
	}
}
