/*
 * Controller for the grow-up store: it loads the goods config, calls the GetGrShop, SetGrShop and
 * BuyGrShop endpoints, keeps the gid-keyed row list and a countdown of seconds left, and opens
 * GrowUpStoreWindow. Replies arrive through EventNetMessage, which parses GetGrShop text into the
 * row list or marks a row bought after BuyGrShop, before it calls the caller's callback. The
 * countdown takes the largest row time and is ticked by a timer event. CheckIsOpenWindow reports
 * true while the countdown is above zero. The player's gu_state holds one bit per triggered gid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrowUpStoreWindowControl : ControlBase
{
	GrowUpStoreConfig myGrowUpStoreConfig;

	Dictionary<int , GrowUpStoreInfo> myGrowUpStoreDataList = new Dictionary<int, GrowUpStoreInfo>();

	GrowUpStoreWindow growUpStoreWin;

	/// <summary>
	/// Whole seconds left on the store, plus the fraction of the current second still to run before
	/// storeLeftTime drops by one.
	/// </summary>
	private int storeLeftTime;
	private float leftTime;

	/// <summary>
	/// Non-null only while a tick is registered with the TimerManager; AddUpdateEvent checks it so
	/// the tick is not registered twice.
	/// </summary>
	private UpdateEventParameter updateEvent;

	#region 定时
	
	private void AddUpdateEvent()
	{
		if(storeLeftTime > 0 && updateEvent == null)
		{
			updateEvent = new UpdateEventParameter(()=>
			                                       {
				// leftTime starts at 0, so the first call drops storeLeftTime by one at once.
				// After that, leftTime is reset to 1 and spent by Time.deltaTime, so with one call
				// per frame the count falls about once per second: 3600 reaches 0 after about an
				// hour.
				if(storeLeftTime > 0)
				{
					if (leftTime > 0)
					{
						leftTime -= Time.deltaTime;
					}else 
					{
						leftTime = 1;
						storeLeftTime--;
					}

					if(storeLeftTime <= 0)
					{
						// The tick removes itself at zero and clears updateEvent, so a later
						// AddUpdateEvent registers a new one.
						GameManager.GetInstance().TimerManager.ReMoveUpdateEvent(updateEvent);
						updateEvent = null;
					}
				}
			});
			GameManager.GetInstance().TimerManager.AddUpdateEvent(updateEvent);
		}
	}

	public void UpdateGrowUpStoreLeftTime()
	{
		// storeLeftTime is raised to the largest row Time but never lowered, so a shorter time
		// from the server leaves a longer running countdown in place.
		if(myGrowUpStoreDataList != null)
		{
			foreach(GrowUpStoreInfo goodsInfo in myGrowUpStoreDataList.Values)
			{
				//更新Buff
				if(goodsInfo.State>0)
				{
					// The gid is used as a bit index: gid 3 sets the bit with value 8.
					AddGrowUpItem((GrowUpStoreEventType)goodsInfo.Gid);
				}

				if(goodsInfo.Time > storeLeftTime)
				{
					storeLeftTime = goodsInfo.Time;
				}
			}
		}

		AddUpdateEvent();
	}

	public int GetGrowUpStoreLeftTime()
	{
		return storeLeftTime;
	}

	#endregion 
	//Init
	protected override void Init ()
	{
		base.Init ();

		myGrowUpStoreConfig = new GrowUpStoreConfig();
		myGrowUpStoreConfig.LoadConfig();
	}

	private void AddGrowUpItem(GrowUpStoreEventType eventId)
	{
		// The shift is on an int, so C# masks the count to five bits: gid 33 sets the same bit as
		// gid 1.
		GameManager.GetInstance().PlayerManager.playerInfo.gu_state |= 1 << (int)eventId;
	}

	public bool TriggerEvent(GrowUpStoreEventType eventId)
	{
		bool isTriggerSuccess = false;
		// Fires only while the gid's bit is clear. It returns true as soon as the SetGrShop
		// request is sent, not when the server answers; the bit itself is set only in the success
		// callback.
		if((GameManager.GetInstance().PlayerManager.playerInfo.gu_state & (1 << (int)eventId)) == 0)
		{
			isTriggerSuccess = true;
			SetGrowUpStoreData((int)eventId,
				delegate(System.Object obj) 
			     {
						AddGrowUpItem(eventId);

						// A new row starts as Ready with 3600 seconds, and the countdown is forced
						// to 3600 even if it was higher. An existing row for the gid is left as it
						// is.
						if(!myGrowUpStoreDataList.ContainsKey((int)eventId))
						{
							myGrowUpStoreDataList.Add((int)eventId,
				                              new GrowUpStoreInfo((int)eventId,
				                                                  (int)GrowUpStoreState.Ready,
				                                                  3600));
							storeLeftTime = 3600;
						}

						AddUpdateEvent();
				     	// For a newly added row this check passes, since the countdown was just
				     	// set to 3600.
				     	if(this.CheckIsOpenWindow())
						{
							growUpStoreWin = GameManager.GetInstance().NGUIManager
									.OpenWindow<GrowUpStoreWindow>("GrowUpStoreWindow");
							growUpStoreWin.initData(myGrowUpStoreDataList);
						}

			 });
		}

		return isTriggerSuccess;
	}

	//根据ControlName反射出所有需要加载的control
	public override string GetControlName ()
	{
		return this.GetType().ToString();
	}

	//消除实例化对象
	public override void Dispose ()
	{
		base.Dispose ();
		// The row list is dropped here, and UpdateGrowUpStoreLeftTime checks for that null.
		if(updateEvent != null)
		{
			GameManager.GetInstance().TimerManager.ReMoveUpdateEvent(updateEvent);
		}

		if(myGrowUpStoreDataList != null)
		{
			myGrowUpStoreDataList.Clear();
			myGrowUpStoreDataList = null;
		}

		if(myGrowUpStoreConfig != null)
		{
			myGrowUpStoreConfig.Dispose();
		}
	}

	//获取商品基础信息
	public GrowUpConfigData GetGroupUpStoreConfigDataByGoodsId(int goodsid)
	{
		if(myGrowUpStoreConfig != null)
		{
			return myGrowUpStoreConfig.GetGroupUpStoreConfigData(goodsid);
		}else
		{
			return null;
		}
	}

	//解析商品
	void PraseGrowUpStoreData(System.Object netRequest)
	{
		try 
		{
			NetRequestNode netRequestNode = netRequest as NetRequestNode;
			Debug.LogError(netRequestNode.FormatResultText);
			// Only the "sshop" field is read, so a reply without it leaves the list and countdown
			// unchanged. Any exception is logged together with the reply text and ends the parse.
			if(netRequestNode.JsonData.ContainsKey("sshop"))
			{
				InitGrowUpStoreInfo(netRequestNode.JsonData["sshop"].Str);
			}

		}catch(Exception ex)
		{
			Debug.LogError(ex.Message + "   netNode text::" + (netRequest as NetRequestNode).FormatResultText);
		}
	}

	//初始化商品
	void InitGrowUpStoreInfo(string growupstoreData)
	{
		// An empty string keeps the old list but still refreshes the countdown.
		if(!string.IsNullOrEmpty(growupstoreData))
		{
			// The list is replaced, not merged, so a row missing from the new text disappears. A
			// duplicate gid makes Add throw, which leaves a partial list and skips the countdown
			// refresh below.
			myGrowUpStoreDataList = new Dictionary<int, GrowUpStoreInfo>();

			string[] datas = growupstoreData.Split(';');
			// Rows are split on ';', and the piece after the last ';' is never read. For example,
			// "1,1,3600;2,2,0;" splits into three pieces with an empty last one, and only gids 1
			// and 2 are parsed. Pieces without exactly three comma fields are skipped.
			for(int i = 0 ; i < (datas.Length - 1) ; i++)
			{
			string[] data = datas[i].Split(',');
			if(data != null && data.Length == 3)//gid,state,time
			{
				GrowUpStoreInfo goodsInfo = new GrowUpStoreInfo(UnityUtilty.ConvertData<int>(data[0]),
				                                                UnityUtilty.ConvertData<int>(data[1]),
				                                                UnityUtilty.ConvertData<int>(data[2]));
					myGrowUpStoreDataList.Add(goodsInfo.Gid,goodsInfo);
			}
		}
	}
		UpdateGrowUpStoreLeftTime();
	}

	#region Create Request

	/// <summary>
	/// Builds the GetGrShop node and returns it without clearing or starting the node list, so the
	/// caller decides when it runs. GetGrowUpStoreData does the same setup but clears the list and
	/// starts it itself.
	/// </summary>
	public NetRequestNode CreateGrowUpStoreRequest(Action<object> onGrowUpStoreDataSuc)
	{
		string requestMsg = GameManager.GetInstance().NetWorkManager.ServerPath
			+ "/pvz/index.php/shop/GetGrShop";
		Hashtable hash = new Hashtable();
		hash.Add("pvz_ios_cookie",GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

		NetRequestNode reqNode = GameManager.GetInstance().NetWorkManager
			.CreateNetNode ("GetGrShop", (int)NetDefine.GetGrShop, requestMsg, hash);

		reqNode.onLoadRequestFinish = onGrowUpStoreDataSuc;

		return reqNode;
	}

	//申请获取新手礼包数据
	public void GetGrowUpStoreData(Action<object> onGrowUpStoreDataSuc)
	{
		string requestMsg = GameManager.GetInstance().NetWorkManager.ServerPath
			+ "/pvz/index.php/shop/GetGrShop";
		Hashtable hash = new Hashtable();
		hash.Add("pvz_ios_cookie",GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

		GameManager.GetInstance().NetWorkManager.CleanNetNodeList ();
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);

		NetRequestNode reqNode = GameManager.GetInstance().NetWorkManager
			.CreateNetNode ("GetGrShop", (int)NetDefine.GetGrShop, requestMsg, hash);

		reqNode.onLoadRequestFinish = onGrowUpStoreDataSuc;

		GameManager.GetInstance().NetWorkManager.BeginNetNodeList ();
	}

	//申请同步新手礼包数据
	public void SetGrowUpStoreData(int gid,Action<object> onGrowUpStoreDataSuc)
	{
		string requestMsg = GameManager.GetInstance().NetWorkManager.ServerPath
			+ "/pvz/index.php/shop/SetGrShop";
		Hashtable hash = new Hashtable();
		hash.Add("gid",gid);
		hash.Add("pvz_ios_cookie",GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

		GameManager.GetInstance().NetWorkManager.CleanNetNodeList ();
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);

		NetRequestNode reqNode = GameManager.GetInstance().NetWorkManager
			.CreateNetNode ("SetGrShop", (int)NetDefine.SetGrShop, requestMsg, hash);

		reqNode.onLoadRequestFinish = onGrowUpStoreDataSuc;

		GameManager.GetInstance().NetWorkManager.BeginNetNodeList ();
	}

	//申请购买新手礼包商品
	public void BuyGrowUpStoreData(int gid,Action<object> sendBuyGoodsRequestSuc)
	{
		string requestMsg = GameManager.GetInstance().NetWorkManager.ServerPath
			+ "/pvz/index.php/shop/BuyGrShop";
		Hashtable hash = new Hashtable();
		// The gid is posted so that EventNetMessage can read it back from postData and mark that
		// row Bought.
		hash.Add("gid",gid);
		hash.Add("pvz_ios_cookie",GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

		GameManager.GetInstance().NetWorkManager.CleanNetNodeList ();
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		NetRequestNode reqNode = GameManager.GetInstance().NetWorkManager
			.CreateNetNode ("BuyGrShop", (int)NetDefine.BuyGrShop, requestMsg, hash);

		reqNode.onLoadRequestFinish = sendBuyGoodsRequestSuc;
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList ();
	}

	#endregion

	#region EventMessage

	protected override void EventNetMessage (NetRequestNode netNode, net_state state)
	{
		base.EventNetMessage (netNode, state);
		switch(netNode.ID)
		{
		case (int)NetDefine.GetGrShop:	//申请获得商品数据
			
			// Callbacks run only when CheckNetDataException accepts the reply; a rejected reply
			// calls nothing. The callback receives the freshly parsed row list.
			if(GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
			{
				PraseGrowUpStoreData(netNode);
				
				if(netNode.onLoadRequestFinish != null)
				{
					netNode.onLoadRequestFinish(myGrowUpStoreDataList);
				}
			}
			break;

		case (int)NetDefine.SetGrShop:	//申请同步商品数据
			
			if(GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
			{
				
				if(netNode.onLoadRequestFinish != null)
				{
					netNode.onLoadRequestFinish(null);
				}
			}
			break;

		case (int)NetDefine.BuyGrShop:		//申请购买商品数据

			if(GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
			{
					// The gid must already have a row, because its Time is read from the list. The
					// row is replaced because GrowUpStoreInfo has no working setters.
					int gid = (int)netNode.postData["gid"];
					myGrowUpStoreDataList[gid] = new GrowUpStoreInfo(gid, (int)GrowUpStoreState.Bought, myGrowUpStoreDataList[gid].Time);
					if(netNode.onLoadRequestFinish != null)
					{
						netNode.onLoadRequestFinish(netNode);
				}
			}
			break;
		}

	}

	#endregion

	public override void OpenWindow () 
	{
		base.OpenWindow ();
		// Fresh rows are always fetched before the window opens, so it shows the list that was
		// just parsed.
		GetGrowUpStoreData(delegate(System.Object obj) {
		growUpStoreWin = GameManager.GetInstance().NGUIManager
						.OpenWindow<GrowUpStoreWindow>("GrowUpStoreWindow");
		growUpStoreWin.initData(myGrowUpStoreDataList);
		});
	}

	public bool CheckIsOpenWindow()
	{
		if (storeLeftTime > 0)
		{
			return true;
		}else
		{
			return false;
		}
	}
}
