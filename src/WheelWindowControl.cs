/*
 * Drives the prize wheel screens through two server requests, told apart by node id in
 * EventNetMessage. A 1062 reply with dial info either opens and sets up WheelWindow and closes the
 * main window (stateOpen 1), or passes the info to MainWindow.GetHasFree (stateOpen 2). A 1063
 * reply with a draw result updates the player's balance, hands the result to the tips window,
 * disables the wheel's buttons and starts the spin.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class WheelWindowControl : ControlBase
{
	/// <summary>
	/// 大转盘列表
	/// </summary>
	private WheelDataClass.DialInfoInfo dialInfo;
	private WheelDataClass.DialLotteryInfo dialLottery;

	private WheelWindow wheelWindow;
	private WheelTipsWnidow wheelTipsWnidow;

	/// <summary>
	/// Set outside this class; a 1062 reply while it holds any value other than 1 or 2 is dropped
	/// unparsed.
	/// </summary>
	public int stateOpen;

	public override string GetControlName ()
	{
		// Returns the runtime type name, so a subclass reports its own name.
		return GetType ().ToString ();
	}

	public override void OpenWindow ()
	{
		base.OpenWindow ();
		//创建获取大转盘列表获取请求
		RequestGetLotteryInfo ();
	}

	private void OpenWheelWindow (WheelDataClass.DialInfoInfo dialInfo)
	{
		//打开大转盘窗口
		wheelWindow = GameManager.GetInstance ().NGUIManager.OpenWindow<WheelWindow> ("WheelWindow");
		wheelWindow.InitWheelWindow (dialInfo, this);
		CloseMainWindow ();
	}

	private void CloseMainWindow ()
	{
		MainWindowControl mainWin = GameManager.GetInstance ().UIControlManager.GetControl<MainWindowControl> () as MainWindowControl;
		mainWin.CloseWindow ();//关闭主界面
	}

	public void OpenMainWindow ()
	{
		MainWindowControl mainWin = GameManager.GetInstance ().UIControlManager.GetControl<MainWindowControl> () as MainWindowControl;
		mainWin.OpenWindow ();//打开主界面
	}

	public WheelTipsWnidow OpenWheelTipsWindow ()
	{
		wheelTipsWnidow = GameManager.GetInstance ().NGUIManager.OpenWindow<WheelTipsWnidow> ("WheelTipsWnidow");
		// Each call opens the tips window again and keeps it, linked to the current wheelWindow;
		// the 1063 reply later gives this instance the draw result.
		wheelTipsWnidow.SetFatherWindow (wheelWindow);
		return wheelTipsWnidow;
	}


	/// <summary>
	/// 只创建不发送询问大转盘是否开启  免费是否开启  剩余次数的请求
	/// </summary>
	public void CreateRequestGetLotteryInfo ()
	{
		// CreateNetNode queues the node; the caller starts the queue (BeginNetNodeList).
		string strURL = GameManager.GetInstance ().NetWorkManager.ServerPath + "/pvz/index.php/active/DialInfo";

		Hashtable sendHash = new Hashtable ();
		sendHash.Add ("pvz_ios_cookie", GameManager.GetInstance ().NetWorkManager.PVZ_Cookie);
		GameManager.GetInstance ().NetWorkManager.CreateNetNode ("DialInfor", 1062, strURL, sendHash);
	}

	/// <summary>
	/// 创建获取大转盘列表获取请求
	/// </summary>
	public void RequestGetLotteryInfo ()
	{
		string strURL = GameManager.GetInstance ().NetWorkManager.ServerPath + "/pvz/index.php/active/DialInfo";
	
		Hashtable sendHash = new Hashtable ();
		sendHash.Add ("pvz_ios_cookie", GameManager.GetInstance ().NetWorkManager.PVZ_Cookie);
		NetRequestNode netInfo = GameManager.GetInstance ().NetWorkManager.CreateNetNode ("DialInfor", 1062, strURL, sendHash);
		GameManager.GetInstance ().NetWorkManager.SetFullScreentLoading (false);//关闭屏幕
		// The list is cleaned before this single node is added and started; 1062 must match the id
		// EventNetMessage checks.
		GameManager.GetInstance ().NetWorkManager.CleanNetNodeList ();
		GameManager.GetInstance ().NetWorkManager.AddNetNodeToList (netInfo);
		GameManager.GetInstance ().NetWorkManager.BeginNetNodeList ();
	}

	/// <summary>
	/// 创建获取大转盘的物品请求
	/// </summary>
	/// <param name="type">Type. 1 单抽 2 十连抽</param>
	public void RequestGetLotteryToolInfo (int type)
	{
		string strURL = GameManager.GetInstance ().NetWorkManager.ServerPath + "/pvz/index.php/active/DialLottery";
		Hashtable sendHash = new Hashtable ();
		sendHash.Add ("type", type);
		sendHash.Add ("pvz_ios_cookie", GameManager.GetInstance ().NetWorkManager.PVZ_Cookie);
		// 1063 must match the id EventNetMessage checks for draw results.
		NetRequestNode netInfo = GameManager.GetInstance ().NetWorkManager.CreateNetNode ("DialLottery", 1063, strURL, sendHash);
		GameManager.GetInstance ().NetWorkManager.SetFullScreentLoading (false);//关闭屏幕
		GameManager.GetInstance ().NetWorkManager.CleanNetNodeList ();
		GameManager.GetInstance ().NetWorkManager.AddNetNodeToList (netInfo);
		GameManager.GetInstance ().NetWorkManager.BeginNetNodeList ();
	}

	protected override void EventNetMessage (NetRequestNode netNode, net_state state)
	{
		base.EventNetMessage (netNode, state);
		if (netNode.ID == 1062) {//获取大转盘列表的返回值
			// The body is parsed only when CheckNetDataException returns true; parse or window
			// errors are caught and logged with the raw response.
			if (GameManager.GetInstance ().NetWorkManager.CheckNetDataException (netNode)) {
				try {
					if (stateOpen == 1) {
						WheelDataClass.DialInfoInfo tempInfo = JsonMapper.ToObject<WheelDataClass.DialInfoInfo> (netNode.FormatResultText);
						// Every reply in state 1, including the refresh WheelWindow requests after
						// a spin, runs OpenWheelWindow again, resetting slots, dates and buttons
						// and closing the main window.
						OpenWheelWindow (tempInfo);	
					}
					if (stateOpen == 2) {
						WheelDataClass.DialInfoInfo tempInfo = JsonMapper.ToObject<WheelDataClass.DialInfoInfo> (netNode.FormatResultText);
						// If no object named MainWindow exists, the exception is caught and logged
						// below.
						MainWindow mainWin = GameObject.Find ("MainWindow").GetComponent<MainWindow> ();
						mainWin.GetHasFree (tempInfo);
					}

				} catch (System.Exception e) {
					Debug.LogError (e.Message + "   NetMess:" + netNode.FormatResultText);
				}
			}
		} else if (netNode.ID == 1063) {//获取某个请求物品信息  单抽或十连抽
			if (GameManager.GetInstance ().NetWorkManager.CheckNetDataException (netNode)) {
				try {
					WheelDataClass.DialLotteryInfo tempInfo = JsonMapper.ToObject<WheelDataClass.DialLotteryInfo> (netNode.FormatResultText);
					// Responses are ignored until the wheel window exists. BeginWheel reads the
					// lottery info WheelWindow received through SetDialLotteryInfo, so that
					// info must be set before this runs. Buttons are disabled first so nothing can
					// be tapped mid-spin.
					if (wheelWindow != null) {

						wheelTipsWnidow.SetDialLotteryInfo (tempInfo);
						// The balance from the reply replaces RMB_count as soon as the result
						// arrives, before the wheel stops.
						GameManager.GetInstance ().PlayerManager.playerInfo.RMB_count = tempInfo.balance;
						wheelWindow.DisableButton ();
						wheelWindow.BeginWheel ();
					}
					
					
					
				} catch (System.Exception e) {
					Debug.LogError (e.Message + "   NetMess:" + netNode.FormatResultText);
				}
			}			
		}
	}
}
