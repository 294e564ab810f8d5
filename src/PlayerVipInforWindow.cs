/*
 * Shows the player's VIP standing in an NGUI window, lets them browse every level's perks and
 * claim the reward for their own level. A caller picks InitVipInfor or InitNotVipInfor; both
 * subscribe to VIP-change events, rebuild one tab per level, lay out the current and next level
 * badges, fill the description, reward buttons and experience bar, and stretch the collider over
 * the screen. OnPlayerVipChange later re-runs whichever one matches VipIsTimeOut. Tab clicks
 * preview another level through SetVipInfo while selectedTab remembers the lit tab, and the
 * vipInfo field keeps the player's own level, which is what ButtonReward claims.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerVipInforWindow : NGUI_windowBase
{
    /// <summary>
    /// Decides what RechargeButton opens: the charge window when true, the VIP card window when
    /// false; IsVip and NotIsVIP set it.
    /// </summary>
    public bool IsVipPlayer;//创建是否Vip player

    private float time;
    public UILabel VipExper;
    public GameObject TopRightDesc;
    public UILabel VipNextExp;
    public UILabel descLabel1;
    public UILabel descLabel2;
    public UISprite MoneyIcon;
    public UILabel LabelDay;
    public UILabel VIPDescriptionLabel;
    public UILabel DisDescripLabel;
    public UILabel DescripLabel;
    public UILabel VIPTimeLabel;
    public UIButton RechargeButton;
    public UILabel ButtonLabel1;
    public UILabel descLabel;
    public UILabel GetRewardLabel;
    public UILabel HaveRewardLabel;
    public Transform VIPTime;
    public Transform CurrentVipRoot;
    public Transform NextVipRoot;
    public UISprite currentVIPNum;//当前VIp等级
    public UISprite nextVIPNum;//下个VIP等级
    //================================================
    public GameObject rewardbutton;
    public GameObject rewardbuttonroot;
    /// <summary>
    /// Tab that is lit right now; SetVipInfo resets its look before the next tab is lit.
    /// </summary>
    private GameObject selectedTab;
    public UIButton ButtonReward;
    /// <summary>
    /// Info for the player's own VIP level, set only by GetVipReward; its reward list is what a
    /// claim through ButtonReward hands out.
    /// </summary>
    VipInfo vipInfo;
    public int toolId;
    public UISlider vipExpBar;
    public GameObject VIPButton;
    public GameObject VipBtn;

    /// <summary>
    /// Builds the layout for a player whose VIP has run out or never started; it follows the same
    /// steps as InitVipInfor except that NotIsVIP replaces IsVip.
    /// </summary>
    public void InitNotVipInfor()
    {
        BindVipInfoChangeEvent();
        VipButtonInfo(GameManager.GetInstance().VipInfoManager.GetMaxVipLevel().VipLevel);
        SetWindowCollider();
        NotIsVIP();
        GetVipReward();
        SetExperienceBar(GameManager.GetInstance().PlayerManager.playerInfo);
        // The window must carry a BoxCollider, since tCol is used without a check; it is sized to
        // the screen's pixel width and height and keeps the depth of its current bounds.
        var tCol = collider as BoxCollider;
        tCol.size = new Vector3(Screen.width, Screen.height, collider.bounds.size.z);
    }

    /// <summary>
    /// The listener is registered again by InitVipInfor and InitNotVipInfor, which each showing of
    /// the window runs.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        GameManager.GetInstance().PlayerManager.UnRegisterEvent(PlayerEventEnum.VipInfoChange, OnPlayerVipChange);
    }

    /// <summary>
    /// Registered handler for VIP changes; it rebuilds the whole window in the layout that matches
    /// whether the VIP has timed out.
    /// </summary>
    void OnPlayerVipChange(PlayerDataClass.PlayerInfo playerInfo, PlayerEventEnum playerEventEnum)
    {
        if(playerEventEnum == PlayerEventEnum.VipInfoChange)
        {
            if (GameManager.GetInstance().PlayerManager.playerInfo.VipIsTimeOut())
            {
                InitNotVipInfor();
            }
            else
            {
                InitVipInfor();
            }
        }
    }

    private void BindVipInfoChangeEvent()
    {
        GameManager.GetInstance().PlayerManager.RegisterEvent(PlayerEventEnum.VipInfoChange, OnPlayerVipChange);
    }

    public void InitVipInfor()
    {
        
        BindVipInfoChangeEvent();
        VipButtonInfo(GameManager.GetInstance().VipInfoManager.GetMaxVipLevel().VipLevel);
        SetWindowCollider();
        IsVip();
        GetVipReward();
        SetExperienceBar(GameManager.GetInstance().PlayerManager.playerInfo);
        var tCol = collider as BoxCollider;
        tCol.size = new Vector3(Screen.width, Screen.height, collider.bounds.size.z);
    }

    /// <summary>
    /// Shows experience as exp/max and the amount still needed, using the maximum of the player's
    /// current level; with 300 exp and a maximum of 1000 the labels read 300/1000 and 700.
    /// </summary>
    void SetExperienceBar(PlayerDataClass.VIP_Info playerVip)
    {
        VipInfo VipInfor = GameManager.GetInstance().VipInfoManager.GetVipInfoByLevel(playerVip.VIP_level);

        VipExper.text = playerVip.VIP_exp.ToString() + "/" + VipInfor.MaxExperience.ToString();
        VipNextExp.text = (VipInfor.MaxExperience - playerVip.VIP_exp).ToString();
        // Level 0 always shows an empty bar, whatever its experience.
        if(playerVip.VIP_level == 0)
        {
            vipExpBar.sliderValue = 0;
        }
        else
        {
            vipExpBar.sliderValue = System.Convert.ToSingle(playerVip.VIP_exp/VipInfor.MaxExperience);
        }
         
        
        //进度条
    }

    /// <summary>
    /// Loads the player's own level into the vipInfo field, so the description and reward buttons
    /// start on the player's level.
    /// </summary>
    void GetVipReward()
    {
        int VipLevel = GameManager.GetInstance().PlayerManager.playerInfo.VIP_level;
        vipInfo = GameManager.GetInstance().VipInfoManager.GetVipInfoByLevel(VipLevel);

        VIPDescriptionLabel.text = vipInfo.VipInfoDes;
        IniteRewardToolButton(vipInfo.RewardToolList);
    }

    /// <summary>
    /// Rebuilds one tab per level, numbered 1 through maxLevel. ButtonEventBase relies on each
    /// tab's name being its level number.
    /// </summary>
    public void VipButtonInfo(int maxLevel)
    {
        // Destroy only takes effect at the end of the frame, so old tabs are hidden first to keep
        // them from showing next to the new ones.
        if (VIPButton.transform.childCount > 0)
        {
            foreach (Transform trans in VIPButton.transform)
            {
                trans.gameObject.SetActive(false);
                Destroy(trans.gameObject);
            }
        }
        for (int i = 1; i <= maxLevel; i++)
        {
            GameObject tab = NGUITools.AddChild(VIPButton, VipBtn);
            tab.name = (i).ToString();
            // The player's own level tab starts lit, with a yellow label and the selected sprite
            // at the taller 94x62 scale, and it is recorded as selectedTab; level 0 matches no
            // tab, so nothing is selected then.
            if (GameManager.GetInstance().PlayerManager.playerInfo.VIP_level == i)
            {
                tab.transform.FindChild("Label").GetComponent<UILabel>().text = "VIP" + i;
                tab.transform.FindChild("Label").GetComponent<UILabel>().color = Color.yellow;
                tab.transform.FindChild("buttonIcon").GetComponent<UISlicedSprite>().spriteName = "SelectedTagBtn1";
                tab.transform.FindChild("buttonIcon").GetComponent<UISlicedSprite>().transform.localScale = new Vector3(94, 62, 0);
                SetSelectedTab(tab);
            }
            else
            {
                tab.transform.FindChild("Label").GetComponent<UILabel>().text = "VIP" + i;
                tab.transform.FindChild("buttonIcon").GetComponent<UISlicedSprite>().spriteName = "TagBtn1";
            }
            // fatherWindow routes this tab's clicks back to ButtonEventBase.
            tab.GetComponent<NGUI_buttonBase>().fatherWindow = this;
        }
        // Asks the grid to lay out the new tabs again.
        VIPButton.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Tints the Crown, VIPLogo and VIPNum sprites, found by name under vipRoot; all three must be
    /// among its active children, or the colour writes fail on null.
    /// </summary>
    void ShowVipLogo(Transform vipRoot, int level, int State, bool isNeedCrown)
    {
        UISprite crown = null;
        UISprite vip = null;
        UISprite vipNum = null;

        foreach (UISprite sp in vipRoot.GetComponentsInChildren<UISprite>())
        {
            switch (sp.name)
            {
                case "Crown":
                    crown = sp;
                    break;
                case "VIPLogo":
                    vip = sp;
                    break;
                case "VIPNum":
                    vipNum = sp;
                    break;
            }
        }
        // State 1 gives full red and green with blue near zero, a yellow tint; any other state
        // greys all three to 0.8.
        if (State == 1)
        {
            crown.color = new Color(1, 1, 1.0f / 255.0f);
            vip.color = new Color(1, 1, 1.0f / 255.0f);
            vipNum.color = new Color(1, 1, 1.0f / 255.0f);
        }
        else
        {
            crown.color = new Color(0.8f, 0.8f, 0.8f);
            vip.color = new Color(0.8f, 0.8f, 0.8f);
            vipNum.color = new Color(0.8f, 0.8f, 0.8f);
        }
        // Without a crown, the crown sprite is hidden by shrinking its scale to zero rather than
        // by deactivating it.
        if (!isNeedCrown)
        {
            crown.transform.localScale = UnityUtilty.GetVector3Zero();
        }
    }

    /// <summary>
    /// Reads the claim flag: 1 shows the claimable button, -2 the already-claimed one, and any
    /// other value leaves the button as it was.
    /// </summary>
    void GetVIPRewardNetHandle()
    {
        if (GameManager.GetInstance().PlayerManager.playerInfo.vaward == 1)
        {
            GetRewardEventHandle();
        }
        if (GameManager.GetInstance().PlayerManager.playerInfo.vaward == -2)
        {
            HaveRewardEvenHandle();
        }
    }

    /// <summary>
    /// The GrayButton sprite name doubles as the claimed state, which ButtonEventBase checks to
    /// play the low sound instead of claiming.
    /// </summary>
    void HaveRewardEvenHandle()
    {
        ButtonReward.gameObject.SetActive(true);
        GetRewardLabel.gameObject.SetActive(false);
        HaveRewardLabel .text= GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipyilingqu");
        ButtonReward.transform.FindChild("HaveRewardLabel").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;
        ButtonReward.GetComponentInChildren<UISlicedSprite>().spriteName = "GrayButton";

    }

    /// <summary>
    /// The VIPBtn sprite name is the claimable state that ButtonEventBase checks before sending a
    /// claim.
    /// </summary>
    void GetRewardEventHandle()
    {
        ButtonReward.gameObject.SetActive(true);
        GetRewardLabel.gameObject.SetActive(true);
        HaveRewardLabel.text = string.Empty;
        GetRewardLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipdianjilingqu");
        ButtonReward.transform.FindChild("GetRewardLabel").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
        ButtonReward.GetComponentInChildren<UISlicedSprite>().spriteName = "VIPBtn";
    }

    void SetVIPNumLocalScale()//解决VIP1-VIP12的VIpDesLabel 不能居中问题
    {
        var vipLv = GameManager.GetInstance().PlayerManager.playerInfo.VIP_level;
        var currentVipNumSprite = UnityUtilty.GetNGUIPart<UISprite>(CurrentVipRoot, "VIPNum");
        // The max-level layout hides NextVipRoot, where a search of its active children finds nothing.
        var nextVipNumSprite = nextVIPNum;

        // Levels 1 to 9 get the narrower 15-wide number and levels 10 and up the 25-wide one;
        // level 0 keeps whatever scale it had.
        if (vipLv > 0 && vipLv < 10)
        {
            currentVipNumSprite.transform.localScale = new Vector3(15, 20, 1);
            nextVipNumSprite.transform.localScale = new Vector3(15, 20, 1);
        }
        if (vipLv >= 10)
        {
            currentVipNumSprite.transform.localScale = new Vector3(25, 20, 1);
            nextVipNumSprite.transform.localScale = new Vector3(25, 20, 1);
        }
    }

    /// <summary>
    /// Only levels 6 and 7 are changed, and other levels keep the names the caller wrote, so
    /// callers must set both sprites before calling.
    /// </summary>
    void VIPLevelSpecialHandle()//处理VIP至尊数
    {
        var vipLv = GameManager.GetInstance().PlayerManager.playerInfo.VIP_level;
        if (vipLv == 7)
        {
            currentVIPNum.spriteName = vipLv + ".png";
            nextVIPNum.spriteName = (vipLv + 1).ToString();
        }
        if (vipLv == 6)
        {
            currentVIPNum.spriteName = vipLv.ToString();
            nextVIPNum.spriteName = (vipLv + 1) + ".png";
        }
    }


    /// <summary>
    /// The branches write currentVIPNum and nextVIPNum as plain numbers; VIPLevelSpecialHandle
    /// runs after them so its sprite names for levels 6 and 7 stay.
    /// </summary>
    void IsVip()//VIP玩家的窗口
    {
        IsVipPlayer = true;
        DisDescripLabel.gameObject.SetActive(false);
        SetVIPNumLocalScale();     

        int vipLv = GameManager.GetInstance().PlayerManager.playerInfo.VIP_level;
        VipInfo vipMaxLv = GameManager.GetInstance().VipInfoManager.GetMaxVipLevel();//最大VIP等级

        // At the top level there is no next level, so NextVipRoot, the top-right hint and the
        // recharge button are hidden.
        if(vipLv == vipMaxLv.VipLevel)//最大等级的VIP 
        {
            ShowVipLogo(CurrentVipRoot, vipLv, 1, true);
            TopRightDesc.gameObject.SetActive(false);

            RechargeButton.gameObject.SetActive(false);
            DescripLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vip02");//Vip到达
            CurrentVipRoot.gameObject.SetActive(true);

            currentVIPNum.spriteName = vipLv.ToString();
            NextVipRoot.gameObject.SetActive(false);
        }
        else//不是最大等级的VIP 
        {
            // Below the top level both badges are lit with crowns, showing the current and next
            // level side by side.
            ShowVipLogo(CurrentVipRoot, vipLv, 1, true);
            ShowVipLogo(NextVipRoot, vipLv+1, 1, true);
            currentVIPNum.spriteName = vipLv.ToString();
            nextVIPNum.spriteName = (vipLv + 1).ToString();
            ButtonLabel1.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin002");//续day
            descLabel2.text= GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin013");//VIP等级

        }
        VIPLevelSpecialHandle();
        
       // Time left and claim state only apply to an active VIP, so NotIsVIP does not call these.
       ShowVipTimeLeft();//显示VIP剩余时间
       GetVIPRewardNetHandle();//处理获取VIP领取奖励提示
    }

    void NotIsVIP()//非VIP角色的窗口显示
    {
        IsVipPlayer = false;
        SetVIPNumLocalScale();

        int vipLv = GameManager.GetInstance().PlayerManager.playerInfo.VIP_level;
        Debug.LogError("VipLevel====" + vipLv);
        // At the top level only the current badge shows, together with the top-right hint.
        if (vipLv== GameManager.GetInstance().VipInfoManager.GetMaxVipLevel().VipLevel)//当前Vip等级是最大等级
        {
            TopRightDesc.gameObject.SetActive(true);
            CurrentVipRoot.gameObject.SetActive(true);
            NextVipRoot.gameObject.SetActive(false);
            currentVIPNum.spriteName = vipLv.ToString();
            ShowVipLogo(CurrentVipRoot, vipLv, 0, false);
            descLabel2.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin012");//后面一句话
        }
        else
        {
            currentVIPNum.spriteName = vipLv.ToString();
            nextVIPNum.spriteName = (vipLv + 1).ToString();
            VIPLevelSpecialHandle();//处理VIP至尊数
            ShowVipLogo(NextVipRoot, vipLv + 1, 1, true);
            descLabel2.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin013");//VIP等级
        }
        // Both branches end with the current badge greyed and without a crown, since the VIP is
        // not active.
        ShowVipLogo(CurrentVipRoot, vipLv, 0, false);

        // A lapsed VIP has no time to show and no reward to claim, while RechargeButton stays
        // visible so it can open the VIP card window.
        VIPTime.gameObject.SetActive(false);
        ButtonReward.gameObject.SetActive(false);
        RechargeButton.gameObject.SetActive(true);

        DisDescripLabel.gameObject.SetActive(true);
        DisDescripLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin001");
        ButtonLabel1.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin003");
    }
    //显示VIP剩余时间
    void ShowVipTimeLeft()
    {
        VIPTime.gameObject.SetActive(true);

       int TimeLeft = GameManager.GetInstance().PlayerManager.playerInfo.VIP_endtime;
        if(TimeLeft > 30*24*3600)
        {
            VIPTimeLabel.text = (TimeLeft/(30*24*3600)).ToString();
            LabelDay.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin011");
        }
        else if(TimeLeft > 86400)
        {
            VIPTimeLabel.text = (TimeLeft / 86400).ToString();
            LabelDay.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin008");//day
        }
        else if(TimeLeft > 3600)
        {
            VIPTimeLabel.text = (TimeLeft / 3600).ToString();
            LabelDay.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin009");//hours
        }
        else
        {
            // One hour or less is shown in whole minutes, so 3600 seconds reads 60 and anything
            // under 60 seconds reads 0.
            VIPTimeLabel.text = (TimeLeft / 60).ToString();
            LabelDay.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin010");//minutes
        }
    }

    /// <summary>
    /// Replaces the reward buttons with one per entry of rewardToolList, named RewardButton0,
    /// RewardButton1 and so on; an empty list leaves the row empty.
    /// </summary>
    void IniteRewardToolButton(List<RewardToolInfo> rewardToolList)
    {
        if (rewardbuttonroot.transform.childCount > 0)
        {
            foreach (Transform trans in rewardbuttonroot.transform)
            {
                trans.gameObject.SetActive(false);
                Destroy(trans.gameObject);
            }
        }
        rewardbuttonroot.GetComponent<UIGrid>().repositionNow = true;
        for (int i = 0; i < rewardToolList.Count; i++)
        {
            GameObject rewardButton = NGUITools.AddChild(rewardbuttonroot, rewardbutton);
            rewardButton.name = "RewardButton"+i;
            rewardButton.transform.FindChild("Label_Num").GetComponent<UILabel>().text = rewardToolList[i].amount.ToString();
            rewardButton.transform.FindChild("Tool").GetComponent<UITexture>().mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(rewardToolList[i].id);
            rewardButton.GetComponent<NGUI_buttonBase>().fatherWindow = this;
            // The tool id lets VIPRewardButton open a tooltip for this tool while it is pressed.
            rewardButton.GetComponent<VIPRewardButton>().SetToolButtonId(rewardToolList[i].id);
            
        }
        rewardbuttonroot.GetComponent<UIGrid>().repositionNow = true;
        
    }

    /// <summary>
    /// Fills the first texture and the first label found under go with the tool's icon and amount;
    /// a null go is ignored.
    /// </summary>
    void SetRewardButtonInfo(GameObject go, RewardToolInfo toolInfo)
    {
        if (go != null)
        {
            var IconTexutre = go.GetComponentInChildren<UITexture>();
            IconTexutre.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(toolInfo.id);
            var Label = go.GetComponentInChildren<UILabel>();
            Label.text = toolInfo.amount.ToString();
        }
    }

    /// <summary>
    /// Clears the highlight from the previously selected tab, then shows the chosen level's
    /// description and rewards. The selected tab must have been set beforehand.
    /// </summary>
    void SetVipInfo(GameObject button, int level)
    {        
        // If no tab is selected yet, the clicked tab itself is reset here and then lit again by
        // SetIconTextColor afterwards.
        if (GetSelectedTab() == null)
            SetSelectedTab(button);
        var glabel = GetSelectedTab().GetComponentInChildren<UILabel>();
        glabel.color = Color.white;
        var gbuttonicontype = GetSelectedTab().GetComponentInChildren<UISlicedSprite>();
        gbuttonicontype.spriteName = "TagBtn1";
        GetSelectedTab().GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(94, 42, 0);//这里为了解决按钮大小不一致的问题



        // This local vipInfo hides the field, so previewing another level leaves the claim on the
        // player's own level.
        VipInfo vipInfo = GameManager.GetInstance().VipInfoManager.GetVipInfoByLevel(level);
        VIPDescriptionLabel.text = vipInfo.VipInfoDes;

        IniteRewardToolButton(vipInfo.RewardToolList);
        // The clicked tab becomes the one to reset on the next tab click.
        SetSelectedTab(button);
    }

    public void SetSelectedTab(GameObject tab)
    {
        selectedTab = tab;
    }
    public GameObject GetSelectedTab()
    {
        return selectedTab;
    }

    /// <summary>
    /// Start registers the VIP-change handler as well as the two Init methods.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        BindVipInfoChangeEvent();
    }

    void addSoundForBtn()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
    }

    /// <summary>
    /// Lights a tab; ButtonEventBase calls it after SetVipInfo, so clicking the tab that is already
    /// selected resets it and then lights it again.
    /// </summary>
    public void SetIconTextColor(GameObject button)
    {
        var glabel = button.GetComponentInChildren<UILabel>();
        glabel.color = Color.yellow;
        var gbuttonicontype = button.GetComponentInChildren<UISlicedSprite>();
        gbuttonicontype.spriteName = "SelectedTagBtn1";
        button.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(94, 62, 0);
    }
    //=================================================
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);

        switch (button.name)
        {
            case "CloseButton":
                {
                    addSoundForBtn();
                    HideWindow(true);
                }
                break;
            case "1":
                {
                    addSoundForBtn();
                    SetVipInfo(button, 1);
                    SetIconTextColor(button);
                }
                break;
            case "2":
                {
                    addSoundForBtn();
                    SetVipInfo(button, 2);
                    SetIconTextColor(button);
                }
                break;
            case "3":
                {
                    addSoundForBtn();
                    SetVipInfo(button, 3);
                    SetIconTextColor(button);
                }
                break;
            case "4":
                {
                    addSoundForBtn();
                    SetVipInfo(button, 4);
                    SetIconTextColor(button);
                }
                break;
            case "5":
                {
                    addSoundForBtn();
                    SetVipInfo(button, 5);
                    SetIconTextColor(button);
                }
                break;
            case "6":
                {
                    addSoundForBtn();
                    SetVipInfo(button, 6);
                    SetIconTextColor(button);
                }
                break;
            case "7":
                {
                    addSoundForBtn();
                    SetVipInfo(button, 7);
                    SetIconTextColor(button);
                }
                break;
            case "8":
                {
                    addSoundForBtn();
                    SetVipInfo(button, 8);
                    SetIconTextColor(button);
                }
                break;
            case "9":
                {
                    addSoundForBtn();
                    SetVipInfo(button, 9);
                    SetIconTextColor(button);
                }
                break;
            case "10":
                {
                    addSoundForBtn();
                    SetVipInfo(button, 10);
                    SetIconTextColor(button);
                }
                break;
            case "11":
                {
                    addSoundForBtn();
                    SetVipInfo(button, 11);
                    SetIconTextColor(button);
                }
                break;
            case "12":
                {
                    addSoundForBtn();
                    SetVipInfo(button, 12);
                    SetIconTextColor(button);
                }
                break;
            case "AddVipDaysBtn":
                addSoundForBtn();
                OpenUseVIPWindow();
                break;
            case "RechargeButton":
                {
                    addSoundForBtn();
                    // Active VIPs are sent to the charge window through TitleWindowControl, others
                    // to the VIP card window.
                    if (IsVipPlayer)
                    {
                        var titleControl = GameManager.GetInstance().UIControlManager.GetControl<TitleWindowControl>() as TitleWindowControl;
                        titleControl.ChargeMoneyWindow();
                    }
                    else
                    {
                        OpenUseVIPWindow();
                    }
                }
                break;
            case "ButtonReward":
                {
                    //领取VIP奖励
                    if (ButtonReward.GetComponent<UIButton>().collider.enabled)
                    {
                        // A claim is made only in the claimable state: the award request goes out
                        // with a null callback and the reward window opens at once with the
                        // player's own level rewards.
                        if (ButtonReward.GetComponentInChildren<UISlicedSprite>().spriteName == "VIPBtn")
                        {
                            GameManager.GetInstance().PlayerManager.SendVipAward(null);
                            FinishEvent(vipInfo.RewardToolList);

                            GameManager.GetInstance().AudioManager.AddSound("button_normal");
                        }
                        else if(ButtonReward.GetComponentInChildren<UISlicedSprite>().spriteName == "GrayButton")
                        {
                            GameManager.GetInstance().AudioManager.AddSound("button_low");
                        }
                    }
                    else
                    {
                        Debug.LogError("enable = false!!");
                    }

                }
                break;
        }
    }

    void OpenUseVIPWindow()
    {
        // OpenWindow can return null here, and the window is set up only when one comes back.
        var vipWindow = GameManager.GetInstance().NGUIManager.OpenWindow<UseVipOrChallengeBookWindow>("UseVipOrChallengeBookWindow");
        if (vipWindow != null)
        {
            vipWindow.InitWindow(UseToolType.UseVipCard);
        }
    }
    //触发领取奖励事件
    public void FinishEvent(List<RewardToolInfo> rewardToolList)
    {
        var rewardWindow = GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow");
        rewardWindow.InitRewadWindow(rewardToolList, null,false);
        rewardWindow.OnClickOkEvent = () =>
            {
                GameManager.GetInstance().PlayerManager.playerInfo.vaward = -2;
                GetVIPRewardNetHandle();
            };
        foreach (RewardToolInfo reward in rewardToolList)
        {
           GameManager.GetInstance().WareHouseManager.AddTool(reward.id, reward.amount);
        }
    }
}
