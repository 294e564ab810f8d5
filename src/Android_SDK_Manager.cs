using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bridge to the store SDK for recharge purchases. The store answers each payment and the player
/// is told its answer; the premium currency itself is credited by the game server, which the
/// player's balance requests read, so nothing is credited here.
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
		buy(goodsId, null);
	}

	/// <summary>
	/// playerLevel goes with the order on the platforms that want it.
	/// </summary>
	public void buy(string goodsId, string playerLevel)
	{
		StoreResult result = StoreSdk.Pay(goodsId, playerLevel);
		Debug.Log("buy " + goodsId + " paid: " + result.paid);
		GameManager.GetInstance().NGUIManager.CreateErrorBanner(result.message);
	}
}
