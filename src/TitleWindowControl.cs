/*
 * Controls the title bar. It opens the bar through NGUIManager, initialises it for a mode, and
 * opens the pop-ups that the bar's buttons ask for. OpenWindow always initialises the bar in
 * HuntingGrounds mode with the player's hunt_count, then runs CaveCtrl's OnSetCavefriendTitleInfo
 * when that is set. OpenTitleWindowInCondition instead lets the caller choose the mode, count and
 * add-count callback, and returns the window.
 */
using System;
using UnityEngine;

using SmoothMoves;

/// <summary>
/// 顶部标题栏 控制器
/// </summary>
public class TitleWindowControl : ControlBase
{
    public TitleWindow titlewin;

    protected override void Init()
    {
        base.Init();
    }

    public override string GetControlName()
    {
        return typeof(TitleWindowControl).ToString();
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        titlewin.HideWindow(true);
    }

    #region 弹出相关
    /// <summary>
    /// Each pop-up helper opens a window by prefab name and initialises it only when OpenWindow
    /// returns one; here the shared use window is put into challenge-book mode.
    /// </summary>
    public void ChallengeBookWindow()
    {
        UseVipOrChallengeBookWindow challengeWin =
            GameManager.GetInstance().NGUIManager.OpenWindow<UseVipOrChallengeBookWindow>("UseVipOrChallengeBookWindow");
        if (challengeWin != null)
        {
            challengeWin.InitWindow(UseToolType.UseChallengeBook);
        }
    }
    /// <summary>
    /// 充值窗口
    /// </summary>
    public void ChargeMoneyWindow()
    {
        RechargeWindow win = GameManager.GetInstance().NGUIManager.OpenWindow<RechargeWindow>("RechargeWindow");
        if (win != null)
        {
            win.InitRechargeInfor();
        }
    }
    #endregion


    #region  玩家vip信息

	//未开通VIP
	public void PlayerNotVipInforWindow()
	{
		// Both VIP helpers open the same PlayerVipInforWindow and differ only in the init call,
		// which loads either not-VIP or VIP content.
		PlayerVipInforWindow playerVip = GameManager.GetInstance().NGUIManager.OpenWindow<PlayerVipInforWindow>("PlayerVipInforWindow");
		if (playerVip != null)
        {
            playerVip.InitNotVipInfor();
        }
	}

    //VIP窗口
    public void PlayerVipInforWindow()
    {
        PlayerVipInforWindow playerVip = GameManager.GetInstance().NGUIManager.OpenWindow<PlayerVipInforWindow>("PlayerVipInforWindow");
        if (playerVip != null)
        {
            playerVip.InitVipInfor();
        }
    }

    #endregion

    #region 玩家信息


    /// <summary>
    /// 玩家信息窗口
    /// </summary>
    public void ShowPlayerInfoWindow()
    {
        PlayerInfoWindow playerInfo = GameManager.GetInstance().NGUIManager.OpenWindow<PlayerInfoWindow>("PlayerInfoWindow");
        if (playerInfo != null)
        {
            playerInfo.InitPlayerInfo();
        }
    }
    #endregion
    protected override void EventNetMessage(NetRequestNode netNode, net_state state)
    {
        base.EventNetMessage(netNode, state);
    }

    public override void OpenWindow()
    {
        base.OpenWindow();

        titlewin =
            GameManager.GetInstance().NGUIManager.OpenWindow<TitleWindow>("titleWindow");

        // CaveCtrl is looked up by name, and its hook is invoked after InitTitleWindow, so the
        // hook runs on a bar already drawn for the player.
        CaveCtrl caveCtrl = GameManager.GetInstance().UIControlManager.GetControl("CaveCtrl") as CaveCtrl;
        if (titlewin != null)
        {
            // A null callback is passed because only Territory mode ever invokes it.
            titlewin.InitTitleWindow(this, ChallengeTimesType.HuntingGrounds, GameManager.GetInstance().PlayerManager.playerInfo.hunt_count, null);
        }
        if (caveCtrl.OnSetCavefriendTitleInfo!=null)
        {
           caveCtrl.OnSetCavefriendTitleInfo.Invoke();
        }
    }
    /// <summary>
    /// 当条件达到时加载TitleBar窗口。例如：挑战次数==0
    /// </summary>
    public TitleWindow OpenTitleWindowInCondition(ChallengeTimesType challengeTimeType,int challengeTimesValue,System.Action onAddChallengeTimesAction)
    {
        // Replaces titlewin with the newly opened window; when NGUIManager cannot open it, the
        // method returns null.
        titlewin = GameManager.GetInstance().NGUIManager.OpenWindow<TitleWindow>("titleWindow");
        if (titlewin != null)
        {
            titlewin.InitTitleWindow(this,challengeTimeType,challengeTimesValue, onAddChallengeTimesAction);

            return titlewin;
        }
        return null;
    }

    private void CloseMainWindow()
    {
        // Both helpers fetch MainWindowControl through UIControlManager and forward the close or
        // open call.
        MainWindowControl mainWin = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mainWin.CloseWindow();
    }

    public void OpenMainWindow()
    {
        MainWindowControl mainWin = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
        mainWin.OpenWindow();
    }
}
