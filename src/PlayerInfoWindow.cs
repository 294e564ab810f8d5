/*
 * Fills the player profile window from the player manager's current player info. InitPlayerInfo
 * sets the window collider and fills the experience bar. It then copies the VIP state, avatar,
 * level, name, server, id, currencies and battle counts into labels, and finally stretches the box
 * collider to the screen. The close button hides the window, and the VIP button opens the VIP info
 * window through the title control.
 */
using UnityEngine;
using PlayerDataClass;

public class PlayerInfoWindow : NGUI_windowBase
{
    /// <summary>
    /// 玩家的头像图标
    /// </summary>
    public UISprite PlayerIconSprite;

	/// <summary>
	/// 玩家VIP的数值
	/// </summary>
	public UILabel PlayerVIPInFon;
	public UIButton VIPButton;

    /// <summary>
    /// 玩家等级
    /// </summary>
    public UILabel PlayerLevelLabel;

    /// <summary>
    /// 玩家的名字
    /// </summary>
    public UILabel PlayerNameLabel;

    /// <summary>
    /// 玩家所在服务器名字
    /// </summary>
    public UILabel ServerNameLabel;

    /// <summary>
    /// 玩家ID
    /// </summary>
    public UILabel ServerIDLabel;

    /// <summary>
    /// 人民币数量
    /// </summary>
    public UILabel PlayerMoneyLabel;

    /// <summary>
    /// 金币数量
    /// </summary>
    public UILabel PlayerGoldLabel;

    /// <summary>
    /// 军功
    /// </summary>
    public UILabel PlayerExploitLabel;

    /// <summary>
    /// 礼券
    /// </summary>
    public UILabel PlayerGiftTicketLabel;

    /// <summary>
    /// 荣誉
    /// </summary>
    public UILabel PlayerHonorLabel;

    /// <summary>
    /// 战斗次数
    /// </summary>
    public UILabel PlayerFightNumLabel;

    /// <summary>
    /// 玩家连续胜利数
    /// </summary>
    public UILabel PlayerWinningNumLabel;

    /// <summary>
    /// 玩家的战斗胜利比率
    /// </summary>
    public UILabel PlayerWinRateNumLabel;

    /// <summary>
    /// 当前等级的积累经验条
    /// </summary>
    public UISlider ExpBar;
    public UILabel playerExp;

    /// <summary>
    /// 玩家的信息
    /// </summary>
    public PlayerDataClass.PlayerInfo playerInfo;

   


    /// <summary>
    ///  初始化 玩家的信息
    /// </summary>
    public void InitPlayerInfo()
    {
		SetWindowCollider();
		SetPlayerLevExp();

		playerInfo = GameManager.GetInstance ().PlayerManager.playerInfo;

        //VIP标示
        bool isVipTimeOut = GameManager.GetInstance().PlayerManager.playerInfo.VipIsTimeOut();

        // An expired VIP hides the badge. Otherwise the badge shows "VIP" followed by the level.
        if (isVipTimeOut)
        {
            VIPButton.gameObject.SetActive(false);
        }
        else
        {
            VIPButton.gameObject.SetActive(true);
            PlayerVIPInFon.text = "VIP"+playerInfo.VIP_level;
        }

        //头像
        PlayerIconSprite.spriteName = playerInfo.head_id.ToString();
        //等级
        PlayerLevelLabel.text = playerInfo.level.ToString();
        //昵称
        PlayerNameLabel.text = playerInfo.name.ToString();
        //区名
        ServerNameLabel.text = playerInfo.server_name;
        ServerIDLabel.text = playerInfo.player_ID.ToString();

        //货币
        PlayerMoneyLabel.text = playerInfo.RMB_count.ToString();
        PlayerGoldLabel.text = playerInfo.gold_count.ToString();
        PlayerExploitLabel.text = playerInfo.exploit.ToString();
        PlayerGiftTicketLabel.text = playerInfo.liquan.ToString();
        PlayerHonorLabel.text = playerInfo.honour.ToString();

        PlayerFightNumLabel.text = playerInfo.hunt_count.ToString();
        PlayerWinningNumLabel.text = playerInfo.con_win.ToString();
		// win_rate is shown as stored, followed by a percent sign, so 55 appears as "55 %".
		PlayerWinRateNumLabel.text = playerInfo.win_rate.ToString() + " %";


		// Resizes the collider to the screen width and height while keeping its depth, so it spans
		// the whole screen.
		var boxCollider = this.collider as BoxCollider;
		boxCollider.size = 
		    new Vector3(Screen.width, Screen.height, collider.bounds.size.z);


    }

    /// <summary>
    /// 等级经验
    /// </summary>
    private void SetPlayerLevExp()
    {
        // current_exp is a decimal, so the bar ratio is computed in decimal and converted to float
        // at the end.
        decimal currentExp = GameManager.GetInstance().PlayerManager.playerInfo.current_exp;
        playerInfo = GameManager.GetInstance().PlayerManager.playerInfo;
        // The denominator is MaxExp from the level table for the player's level. 250 of 1000 gives
        // the label "250 / 1000" and a bar at 0.25.
        int MaxExp = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(GameManager.GetInstance().PlayerManager.playerInfo.level).MaxExp;
        playerExp.text = currentExp + " / " + MaxExp;
        // When level_upexp is 0 the bar is set to 0 and MaxExp is not used for it.
        if (GameManager.GetInstance().PlayerManager.playerInfo.level_upexp == 0)
        {
            ExpBar.sliderValue = 0;
        }
        else
        {
            ExpBar.sliderValue = decimal.ToSingle(currentExp / MaxExp);
        }
    }



    /// <summary>
    /// 设置按钮的点击响应
    /// </summary>
    /// <param name="button"></param>
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        // Buttons are matched by their GameObject name.
        switch (gameObjName)
        {
            case "Button_CloseBtn":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                this.HideWindow(true);
                break;
		case "VIPButton":
			GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
			//附加打开一个玩家VIP信息窗口

			TitleWindowControl control = GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>() as TitleWindowControl;
			// VIP details open in a window owned by the title control, not by this one.
			control.PlayerVipInforWindow();
			
			break;
            default:
                break;
        }
    }
}
