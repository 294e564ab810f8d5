using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A floating number over a plant or a money bag.
/// </summary>
public class PVZ_hitTextCtrl : pvz_monobase
{
	public float duration;
	public UILabel label;
	public UISprite ico;

	public void ShowNum(string text, int type)
	{
		throw new NotImplementedException();
	}
}
