using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bridge to the store SDK for recharge purchases.
/// </summary>
public class Android_SDK_Manager : pvz_monobase
{
	public static Android_SDK_Manager sdkManager;
	public static List<json_GoodsList> jsonGoodsList;

	void Awake()
	{
		sdkManager = this;
	}

	public void buy(string goodsId)
	{
		throw new NotImplementedException();
	}

	public void buy(string goodsId, string playerLevel)
	{
		throw new NotImplementedException();
	}
}
