/*
 * Data holders for the grow-up store: one server row per goods item (gid, state, seconds left),
 * the wrapper for that row in a network reply, and the client-side config of an item's rewards and
 * price.
 */
using System.Collections.Generic;
using UnityEngine;

public class GrowUpStoreInfo : object
{
	public GrowUpStoreInfo(){}
	
	public GrowUpStoreInfo(int gid,int state,int time)
	{
		this.gid = gid;
		this.state = state;
		this.time = time;
	}

	int gid;
	/// <summary>
	/// The setters are empty, so values come only from the constructor. Changing a row means
	/// building a new instance, as the control does after a purchase.
	/// </summary>
	public int Gid
	{
		get { return gid; }
		private set { }
	}

	int state;
	public int State
	{
		get { return state; }
		private set { }
	}

	int time;
	public int Time
	{
		get { return time; }
		private set { }
	}
}

public class GrowUpStoreData : NetExcepitonData
{
	public GrowUpStoreInfo sshop;//{gid,state,time},state = 1，准备，2表已购买，时间单位是秒，由服务器设置,客户端无该地段为不需要
	public GrowUpStoreData(){}
}

public class GrowUpConfigData
{
	public int gid;//商品ID
	public List<RewardToolInfo> rewardTools;//道具reward,
	int rewardGold;
	public int price;//商品价格综合

	public GrowUpConfigData(int gid,List<RewardToolInfo> rewardTools,int rewardGold,int price)
	{
		this.gid = gid;
		this.rewardGold = rewardGold;
		this.rewardTools =  new List<RewardToolInfo>();
		// Null entries are logged and skipped. The kept list is new, but its entries are the same
		// objects that were passed in.
		for(int i = 0; i < rewardTools.Count; i++)
		{
			if(rewardTools[i] == null)
			{
				Debug.LogError("the growup store gid:" + gid + " has no reward tools");
			}
			else
			{
				RewardToolInfo rewardToolInfo = new RewardToolInfo(rewardTools[i].id,rewardTools[i].amount);
				this.rewardTools.Add(rewardTools[i]);
			}
		}
		this.price = price;
	}

	public int RewardGold
	{
		get { return rewardGold; }
	}
}
