/*
 * Draws the top title bar: head, level, name, VIP badge, gold, a second currency label, an
 * experience bar and a challenge-count bar whose sprite, maximum and fill depend on the
 * ChallengeTimesType given at init. InitTitleWindow has to run first, because it stores the mode,
 * subscribes OnPlayerInfoChange to six PlayerManager events and draws every part once. Later
 * player-data events go through OnPlayerInfoChange, which forwards them to UpdateTitleWindow only
 * while isOpenWin is true. DoDisable and OnOverAnimComplete clear that flag, and OnDisable removes
 * the subscriptions. Most button clicks open pop-ups through TitleWindowControl, while the
 * Territory add-count button calls back to whoever opened the bar.
 */
using System;
using UnityEngine;

using SmoothMoves;

/// <summary>
/// 主标题栏 包含名字，体力条，vip信息，币
/// </summary>
public class TitleWindow : NGUI_windowBase
{
    /// <summary>
    /// Assigned at the end of InitTitleWindow; the pop-ups opened from ButtonEventBase go through
    /// this controller.
    /// </summary>
    private TitleWindowControl titleWinControl;
    /// <summary>
    /// Set to ShowChallengeTimesInfo by InitTitleWindow, so other code can redraw the challenge bar
    /// with a new count for the current mode.
    /// </summary>
    public Action<int> OnChallengeTimesChangeEvent;

    public UISlicedSprite PlayerheadIcon;
    public UILabel GradeLable;
    public UILabel NameLable;
    /// <summary>
    /// Its sprite name doubles as a mode marker: RMB and honour change events update GoldpaperLable
    /// only when it reads "Money" or "Honor1" respectively.
    /// </summary>
    public UISprite GoldPaperSprite;
    public UILabel GoldcoinLable; //金币
    public UILabel GoldpaperLable;//金卷
    public UISprite ChallengeSprite;

    /// <summary>
    /// Invoked only by the Territory add-count button; in other modes it is stored but not called.
    /// </summary>
    private Action onAddChallengeTimesAction;  //添加挑战次数的回调

    //vip相关
    public GameObject OpenVIpGameObj;
    public GameObject PlayerIcon;
    public GameObject vipNumberRoot;
    public UILabel OpenVip;
    public UISprite VipNumber;
    public UISprite VIP;


    public UILabel ChallengeNumLable;
    public UISlider ChallengeBar;
    public UISlider ExpProcessBar;//经验条
    public UIButton AddMoneyButton;
    public UIButton AddChallengeButton;

    /// <summary>
    /// Mode stored by InitTitleWindow; it decides the challenge sprite and maximum, which currency
    /// the labels show, and what the add-count button does.
    /// </summary>
    private ChallengeTimesType challengeTimesType;
    
    public GameObject GoldRoot;
    public GameObject RMBRoot;
    public GameObject ExpRoot;

    /// <summary>
    /// True from InitTitleWindow until DoDisable or OnOverAnimComplete; while it is false,
    /// subscribed player events are dropped.
    /// </summary>
    private bool isOpenWin;

    protected override void init()
    {
        base.init();
    }


    /// <summary>
    /// Draws the count as "n/max" and sets the slider to n/max. Hunting and Garden take the maximum
    /// from the grade limits for the player's level, Territory uses 10, and Arena and WorldCopy use
    /// 5; any other mode leaves the bar as it was. Example: Territory with 4 gives "4/10" and 0.4.
    /// </summary>
    private void ShowChallengeTimesInfo(int challengeTimes)
    {
        switch (challengeTimesType)
        {
            case ChallengeTimesType.HuntingGrounds:
                ChallengeSprite.spriteName = "Challenge1";

                PlayerDataClass.PlayerInfo playerInfo = GameManager.GetInstance().PlayerManager.playerInfo;
                UserGradeInfo grade = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(playerInfo.level);
                // With no grade entry for the current level, the hunting label and bar keep their
                // previous values.
                if (grade != null)
                {
                    ChallengeNumLable.text = challengeTimes + "/" + grade.MaxHuntTimes;
                    // The 1.0f factor makes the division floating-point, so 3 hunts of a maximum
                    // of 5 gives 0.6.
                    ChallengeBar.sliderValue = challengeTimes * 1.0f / grade.MaxHuntTimes;
                }
                break;
            case ChallengeTimesType.Territory:
                ChallengeSprite.spriteName = "Challenge1";
                ChallengeNumLable.text = challengeTimes + "/10";
                ChallengeBar.sliderValue = challengeTimes / 10f;
                break;
            case ChallengeTimesType.Arena:
            case ChallengeTimesType.WorldCopy:
                ChallengeSprite.spriteName = "Challenge1";
                ChallengeNumLable.text = challengeTimes + "/5";
                ChallengeBar.sliderValue = challengeTimes / 5f;
                break;
            case ChallengeTimesType.Garden:
                // A garden add-count click does nothing in ButtonEventBase, so the button is
                // hidden here; InitTitleWindow shows it again on every init.
                AddChallengeButton.gameObject.SetActive(false);
                ChallengeSprite.spriteName = "Watering";
                UserGradeInfo info = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(GameManager.GetInstance().PlayerManager.playerInfo.level);
                ChallengeNumLable.text = challengeTimes + "/" + info.MaxWaterTimes;
                // A zero maximum is drawn as an empty bar, because dividing by zero would give a
                // non-finite slider value.
                if (info.MaxWaterTimes == 0)
                {
                    ChallengeBar.sliderValue = 0;
                }
                else
                {
                    ChallengeBar.sliderValue = challengeTimes * 1.0f / info.MaxWaterTimes;
                }
                break;
        }
    }

    public void ShowPlayerExpInfo(PlayerDataClass.PlayerInfo playerInfo)
    {
        decimal ExpNum = GameManager.GetInstance().PlayerManager.playerInfo.current_exp;
        int MaxExpNum = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(GameManager.GetInstance().PlayerManager.playerInfo.level).MaxExp;
        if (GameManager.GetInstance().PlayerManager.playerInfo.level_upexp == 0)
        {
            ExpProcessBar.sliderValue = 0;
        }
        else
        {
            // ExpNum is decimal, so the quotient is computed in decimal and then converted to
            // float; 250 exp of a 1000 MaxExp gives 0.25.
            ExpProcessBar.sliderValue = decimal.ToSingle(ExpNum / MaxExpNum);
        }
    }

    /// <summary>
    /// 主UI显示玩家信息改变响应事件
    /// </summary>
    /// <param name="playerInfo"></param>
    /// <param name="playerEventEnum"></param>
    public void UpdateTitleWindow(PlayerDataClass.PlayerInfo playerInfo, PlayerEventEnum playerEventEnum)
    {
        // Each event redraws only its own part. RMB and honour share GoldpaperLable, so each one
        // writes only when GoldPaperSprite shows its own currency; in Territory the sprite is
        // "Honor1", so RMB changes are skipped there.
        switch (playerEventEnum)
        {
            case PlayerEventEnum.RMBChange:
                if (GoldPaperSprite.spriteName == "Money")
                {
                    Debug.LogError("金卷更新============" + playerInfo.RMB_count);
                    GoldpaperLable.text = playerInfo.RMB_count.ToString();
                }
                break;
            case PlayerEventEnum.ExpProcessBarChange:
                ShowPlayerExpInfo(playerInfo);
                break;
            case PlayerEventEnum.HonourChange:
                if (GoldPaperSprite.spriteName == "Honor1")
                {
                    GoldpaperLable.text = playerInfo.honour.ToString();
                }
                break;
            case PlayerEventEnum.MoneyChange:
                // Gold has its own label, so it is updated in every mode.
                GoldcoinLable.text = playerInfo.gold_count.ToString();
                break;
            case PlayerEventEnum.HuntChange:
                // Hunt changes are drawn only while the bar shows the hunting count; the other
                // modes' counts are not hunts.
                if (challengeTimesType == ChallengeTimesType.HuntingGrounds)
                {
                    ShowChallengeTimesInfo(playerInfo.hunt_count);
                }
                break;
            case PlayerEventEnum.LevelChange:
                UpdatePlayerGradeInfo(playerInfo);
                break;

            case PlayerEventEnum.VipInfoChange:
                ChangeVipInfo(playerInfo);
                break;
        }
    }

    private void UpdatePlayerGradeInfo(PlayerDataClass.PlayerInfo playerInfo)
    {
        GradeLable.text = playerInfo.level.ToString();
    }

    /// <summary>
    /// Applies the same rule as InitTitleWindow: while isReviewingByApple() is true the VIP area
    /// stays hidden, and otherwise it is redrawn from the current VIP state.
    /// </summary>
    private void ChangeVipInfo(PlayerDataClass.PlayerInfo playerInfo)
    {
        if (AppleGenuineManager.isReviewingByApple())
        {
            OpenVIpGameObj.gameObject.SetActive(false);
        }
        else
        {
            ShowPlayerVipInfo();
        }
    }

    /// <summary>
    /// Head sprite names are the numeric head_id as text, and the tint is reset to white.
    /// </summary>
    private void InitPlayerBaseInfo()
    {
        PlayerheadIcon.spriteName = GameManager.GetInstance().PlayerManager.playerInfo.head_id.ToString();
        PlayerheadIcon.color = Color.white;
        GradeLable.text = GameManager.GetInstance().PlayerManager.playerInfo.level.ToString();
        NameLable.text = GameManager.GetInstance().PlayerManager.playerInfo.name;
    }

    /// <summary>
    /// Draws a friend's head, level, name and VIP badge in place of the player's. The badge is
    /// yellow for a positive vip_level with a positive vip_end_time, and gray in every other case.
    /// For example, VIP 3 with end time 0 shows a gray "3".
    /// </summary>
    public void InitFriendBaseInfo(FriendInfo friendinfo)
    {
        PlayerheadIcon.spriteName = friendinfo.head_id.ToString();
        GradeLable.text = friendinfo.level.ToString();
        NameLable.text = friendinfo.name;
        // One-digit width first, so a badge drawn before for a two-digit level does not stay wide.
        VipNumber.transform.localScale = new Vector3(15f, VipNumber.transform.localScale.y, VipNumber.transform.localScale.z);
        if (friendinfo.vip_level > 0 && friendinfo.vip_end_time <= 0)
        {
            if (friendinfo.vip_level >= 10)
            {
                // Two-digit VIP levels need a wider digit sprite, so the x scale is set to 25.
                VipNumber.transform.localScale = new Vector3(25f, VipNumber.transform.localScale.y, VipNumber.transform.localScale.z);
            }
            // Level 7 uses the sprite named "7.png"; every other level uses its plain number as
            // the sprite name.
            VipNumber.spriteName = (friendinfo.vip_level == 7) ? "7.png" : friendinfo.vip_level.ToString();
            VipNumber.color = Color.gray;
            VIP.color = Color.gray;
        }
        else if (friendinfo.vip_level > 0 && friendinfo.vip_end_time > 0)
        {
            if (friendinfo.vip_level >= 10)
            {
                VipNumber.transform.localScale = new Vector3(25f, VipNumber.transform.localScale.y, VipNumber.transform.localScale.z);
            }
            VipNumber.spriteName = (friendinfo.vip_level == 7) ? "7.png" : friendinfo.vip_level.ToString();
            VipNumber.color = Color.yellow;
            VIP.color = Color.yellow;
        }
        else if (friendinfo.vip_level <= 0)
        {
            if (friendinfo.vip_level >= 10)
            {
                VipNumber.transform.localScale = new Vector3(25f, VipNumber.transform.localScale.y, VipNumber.transform.localScale.z);
            }
            VipNumber.spriteName = (friendinfo.vip_level == 7) ? "7.png" : friendinfo.vip_level.ToString();
            VipNumber.color =Color.gray;
            VIP.color = Color.gray;
        }
        
        PlayerheadIcon.color = Color.white;
    }

    /// <summary>
    /// Only Garden, HuntingGrounds and Territory set the sprite to "Money" and fill the gold label,
    /// so Arena and WorldCopy keep whatever the sprite and label already hold.
    /// </summary>
    private void InitPlayerGoldCoinInfo()
    {
        switch (challengeTimesType)
        {
            case ChallengeTimesType.Garden:
            case ChallengeTimesType.HuntingGrounds:
            case ChallengeTimesType.Territory:
            
                GoldPaperSprite.spriteName = "Money";
                GoldcoinLable.text = GameManager.GetInstance().PlayerManager.playerInfo.gold_count.ToString();
                break;
        }
    }

    /// <summary>
    /// Territory shows honour and hides the add-money button; every other mode shows the RMB count.
    /// </summary>
    private void InitPlayerGoldRollInfo()
    {
        switch (challengeTimesType)
        {
            case ChallengeTimesType.Territory:
                GoldPaperSprite.spriteName = "Honor1";
                GoldpaperLable.text = GameManager.GetInstance().PlayerManager.playerInfo.honour.ToString();
                // The null check lets a prefab without an add-money button still initialise.
                if (AddMoneyButton != null)
                {
                    AddMoneyButton.gameObject.SetActive(false);
                }
                break;
            case ChallengeTimesType.Arena:
                GoldpaperLable.text = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count.ToString();
                break;
            default:
                GoldpaperLable.text = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count.ToString();
                break;
        }
    }

    /// <summary>
    /// 初始化TitleWindow
    /// </summary>
    ///<param name="challengeTimesType">
    /// 挑战次数类型
    ///</param>
    ///<param name="challengeTimesValue">
    /// 挑战次数
    ///</param>
    public void InitTitleWindow(TitleWindowControl control, ChallengeTimesType challengeTimesType,
        int challengeTimesValue, Action onAddChallengeTimesAction)
    {
        // Reopens the gate that OnPlayerInfoChange checks, which matters when a window is reused
        // after DoDisable or OnOverAnimComplete cleared it.
        isOpenWin = true;
        OnChallengeTimesChangeEvent = ShowChallengeTimesInfo;

        //设置挑战次数
        this.challengeTimesType = challengeTimesType;
        // The garden hides the add button in ShowChallengeTimesInfo; every mode starts with it shown.
        AddChallengeButton.gameObject.SetActive(true);
        // These subscriptions are removed again in OnDisable, each one with the same handler.
        GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.HonourChange,OnPlayerInfoChange);
        GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.MoneyChange, OnPlayerInfoChange);
        GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.LevelChange, OnPlayerInfoChange);
        GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.HuntChange, OnPlayerInfoChange);
        GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.RMBChange, OnPlayerInfoChange);
        GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.VipInfoChange, OnPlayerInfoChange);

        if (AppleGenuineManager.isReviewingByApple())
        {
            OpenVIpGameObj.gameObject.SetActive(false);
        }
        else
        {
            ShowPlayerVipInfo();
        }
        //设置玩家基础信息
        InitPlayerBaseInfo();
        // Coin must come before roll: for Territory, InitPlayerGoldRollInfo replaces the "Money"
        // sprite with "Honor1", and reversing the order would leave "Money" and route RMB changes
        // into the honour label.
        InitPlayerGoldCoinInfo();
        InitPlayerGoldRollInfo();
        ShowPlayerExpInfo(GameManager.GetInstance().PlayerManager.playerInfo);
        // The first draw uses the count passed in by the caller. In hunting mode later HuntChange
        // events redraw it from hunt_count instead.
        ShowChallengeTimesInfo(challengeTimesValue);
        // Kept for ButtonEventBase; the callback may be null, which the Territory branch checks
        // before calling.
        this.titleWinControl = control;
        this.onAddChallengeTimesAction = onAddChallengeTimesAction;
    }

    /// <summary>
    /// 销毁
    /// </summary>
    protected override void OnDisable()
    {
        // Undoes the six RegisterEvent calls from InitTitleWindow; when GameManager.GetInstance()
        // returns null, nothing is unregistered.
        base.OnDisable();
        if (GameManager.GetInstance() != null)
        {
            GameManager.GetInstance().PlayerManager.UnRegisterEvent(PlayerEventEnum.HonourChange, OnPlayerInfoChange);
            GameManager.GetInstance().PlayerManager.UnRegisterEvent(PlayerEventEnum.MoneyChange, OnPlayerInfoChange);
            GameManager.GetInstance().PlayerManager.UnRegisterEvent(PlayerEventEnum.LevelChange, OnPlayerInfoChange);
            GameManager.GetInstance().PlayerManager.UnRegisterEvent(PlayerEventEnum.HuntChange, OnPlayerInfoChange);
            GameManager.GetInstance().PlayerManager.UnRegisterEvent(PlayerEventEnum.RMBChange, OnPlayerInfoChange);
            GameManager.GetInstance().PlayerManager.UnRegisterEvent(PlayerEventEnum.VipInfoChange, OnPlayerInfoChange);
        }
    }

    /// <summary>
    /// One handler serves all six subscriptions; the event enum chooses the redraw inside
    /// UpdateTitleWindow.
    /// </summary>
    private void OnPlayerInfoChange(PlayerDataClass.PlayerInfo playerInfo,PlayerEventEnum playerEventEnum)
    {
        if (isOpenWin)
        {
            UpdateTitleWindow(playerInfo,playerEventEnum);
        }
    }

    /// <summary>
    /// Used when the VIP has timed out: the number badge and its parent are hidden, and the
    /// open-VIP text is filled with the localized string.
    /// </summary>
    private void ShowOpenVip()
    {
        //美术显示判断
        VipNumber.transform.parent.gameObject.SetActive(false);
        OpenVIpGameObj.SetActive(true);
        vipNumberRoot.gameObject.SetActive(false);
        OpenVip.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@VIPText03");
    }

    /// <summary>
    /// Shows the VIP level badge instead of the open-VIP label. The digit width is reset to 15 and
    /// widened to 25 for level 10 or above, so level 12 gets 25 and level 9 gets 15.
    /// </summary>
    private void ShowVipLevel()
    {
        OpenVIpGameObj.SetActive(true);
        OpenVip.gameObject.SetActive(false);
        vipNumberRoot.gameObject.SetActive(true);
        VipNumber.transform.localScale = new Vector3(15f, VipNumber.transform.localScale.y, VipNumber.transform.localScale.z);
        if (GameManager.GetInstance().PlayerManager.playerInfo.VIP_level >= 10)
        {
            VipNumber.transform.localScale = new Vector3(25f, VipNumber.transform.localScale.y, VipNumber.transform.localScale.z);
        }
        VipNumber.spriteName = (GameManager.GetInstance().PlayerManager.playerInfo.VIP_level == 7) ? "7.png" : GameManager.GetInstance().PlayerManager.playerInfo.VIP_level.ToString();


    }

    /// <summary>
    /// VipIsTimeOut() decides between the two VIP displays; Button_OpenVip uses the same test to
    /// choose which VIP window to open.
    /// </summary>
    private void ShowPlayerVipInfo()
    {
        bool isVipTimeOut = GameManager.GetInstance().PlayerManager.playerInfo.VipIsTimeOut();
        if (isVipTimeOut)
        {
            ShowOpenVip();
        }
        else
        {
            ShowVipLevel();
        }
    }

    public override void DoDisable()
    {
        base.DoDisable();
        // Closing the window shuts the event gate, so player events arriving after this point do
        // not redraw it, even though the subscriptions stay until OnDisable.
        isOpenWin = false;
    }

    public override void OnOverAnimComplete()
    {
        base.OnOverAnimComplete();
        isOpenWin = false;
    }

    #region UIButtonEvent
    /// <summary>
    /// Dispatches on the clicked GameObject's name, and any other name gets only the base handling.
    /// Every listed button plays the click sound before it acts.
    /// </summary>
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        switch (button.name)
        {
            //加钱
            case "Button_AddMoney":
                addSoundForBtn();
                titleWinControl.ChargeMoneyWindow();
                break;
            //挑战书 (增加挑战次数)
            case "Button_AddCount":
                addSoundForBtn();
                // Territory hands the click back to the opener's callback, Garden ignores it, and
                // every other mode opens the challenge-book window.
                switch (challengeTimesType)
                {
                    case ChallengeTimesType.Territory:
                        if (onAddChallengeTimesAction != null)
                        {
                            onAddChallengeTimesAction();
                        }
                        break;
                    case ChallengeTimesType.Garden:
                        //目前花园系统家中不支持增加浇水次数
                        break;
                    default:
                        titleWinControl.ChallengeBookWindow();
                        break;
                }            
                break;


            //vip相关
            case "Button_OpenVip":
                addSoundForBtn();
                if (GameManager.GetInstance().PlayerManager.playerInfo.VipIsTimeOut())
                {
                    titleWinControl.PlayerNotVipInforWindow();
                }
                else
                {
                    titleWinControl.PlayerVipInforWindow();
                }
                break;
            //玩家相关
            case "Button_PlayerIcon":
                addSoundForBtn();
                titleWinControl.ShowPlayerInfoWindow();
                break;
        }
    }

    /// <summary>
    /// Sound key shared by all buttons in this window.
    /// </summary>
    private void addSoundForBtn()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
    }
    #endregion
}
