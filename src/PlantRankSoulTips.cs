using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tip of a ranked plant's soul level.
/// </summary>
public class PlantRankSoulTips : pvz_monobase
{
	public void InitPanel(int soulLevel)
	{
		throw new NotImplementedException();
	}

	public void InitPlantRankSoulTips()
	{
		throw new NotImplementedException();
	}
}
