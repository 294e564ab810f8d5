/*
 * Shows the VIP level header and the recharge product grid. InitRechargeInfor first sets the
 * header in IsVip, which fills the experience bar, tints the current and next level logos and then
 * applies the level 6 and 7 sprite names. In the editor it then loads test products, and it builds
 * one RechargeButton per product. Closing hides the window at once and, on the listed platform
 * conditions, asks the server five seconds later for first-pay, currency and month-card data in
 * one batch.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// VIP 线面
/// </summary>
public class RechargeWindow : NGUI_windowBase
{



    
    /// <summary>
    /// Vip 升级特权的经验值
    /// </summary>
    public UILabel VIPCurrentExperLabel;
    public GameObject TopRight;
    /// <summary>
    /// VIP  距离下一级的差距
    /// </summary>
    public UILabel Label;
    /// <summary>
    /// VIP  满级之后显示的文字
    /// </summary>
    public UILabel DescripLabel;

    /// <summary>
    /// VIP 当前级别节点
    /// </summary>
    public Transform CurrentVipLevel;

    /// <summary>
    /// VIP 升级级别节点
    /// </summary>
    public Transform NextVipLevel;

    /// <summary>
    /// 物品按钮的父节点
    /// </summary>
    public UIGrid ButtonParentRoot;

    public UILabel TestLabel;
  

    /// <summary>
    /// 与下级VIP的差额
    /// </summary>
    public UILabel Monerynum;

    /// <summary>
    /// VIP 等级升级条
    /// </summary>
    public UISlider ExpProgressBar;

    /// <summary>
    /// 商店物品根节点
    /// </summary>
    public GameObject GoodButtonRoot;

    /// <summary>
    /// 商店物品
    /// </summary>
    public GameObject GoodButton;

    /// <summary>
    /// 当前Vip 等级数字
    /// </summary>
    public UISprite currentVipLe;
    
    
    /// <summary>
    /// 下一级Vip数字
    /// </summary>
    public UISprite nextVipLe;

    /// <summary>
    /// Tints the Crown, VIPLogo and VIPNum sprites found by name under vipRoot, so all three must
    /// exist there. State 1 gives full red and green with blue at 1/255, which is a yellow tint.
    /// Any other state gives a 0.8 grey. When no crown is wanted its scale is replaced, and it is
    /// still tinted.
    /// </summary>
    private void ShowVipLogo(Transform vipRoot, int level, int State, bool isNeedCrown)
    {
        UISprite crown = null;
        UISprite vipLogo = null;
        UISprite vipNum = null;

        foreach (UISprite tempSprite in vipRoot.GetComponentsInChildren<UISprite>())
        {
            switch (tempSprite.name)
            {
                case "Crown":
                    crown = tempSprite;
                    break;
                case "VIPLogo":
                    vipLogo = tempSprite;
                    break;
                case "VIPNum":
                    vipNum = tempSprite;
                    break;
            }
        }

       
        if (isNeedCrown == false)
        {
            crown.transform.localScale = UnityUtilty.GetVector3Zero();
        }
        if (State == 1)
        {
            crown.color = new Color(1f, 1f, 1f / 255f);
            vipLogo.color = new Color(1f, 1f, 1f / 255f);
            vipNum.color = new Color(1f, 1f, 1f / 255f);
        }
        else
        {
            crown.color = new Color(0.8f, 0.8f, 0.8f);
            vipLogo.color = new Color(0.8f, 0.8f, 0.8f);
            vipNum.color = new Color(0.8f, 0.8f, 0.8f);
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitRechargeInfor()
    {
        // Order matters: the test products must be in Android_SDK_Manager.jsonGoodsList before
        // CreateGoodsButton reads that list.
        IsVip();
        SetWindowCollider();
        InitGoodsTestData();
        CreateGoodsButton(Android_SDK_Manager.jsonGoodsList);
    }

    /// <summary>
    /// VIP等级特殊设定
    /// </summary>
    private void VIPLevelSpecialHandle()
    {
        int currentVIPLevel = GameManager.GetInstance().PlayerManager.playerInfo.VIP_level;
        // Level 7 gets a ".png"-suffixed name for the current sprite and the plain "8" for the
        // next. Level 6 gets the plain "6" and "7.png". Other levels keep the names set in IsVip.
        if(  currentVIPLevel == 7 )
        {
            currentVipLe.spriteName = currentVIPLevel + ".png";
            nextVipLe.spriteName = (currentVIPLevel + 1).ToString();
        }
        if ( currentVIPLevel == 6)
        {
            currentVipLe.spriteName = currentVIPLevel.ToString();
            nextVipLe.spriteName = currentVIPLevel + 1 + ".png";
        }
    }

	private void SetVIPNumLocalScale()
	{
		int myVipLevel = GameManager.GetInstance().PlayerManager.playerInfo.VIP_level;
		var currentNumTr = UnityUtilty.GetNGUIPart<UISprite> (CurrentVipLevel, "VIPNum");
		var nextNumTr =UnityUtilty.GetNGUIPart<UISprite>(NextVipLevel, "VIPNum");

		// Levels 1 to 9 scale the number sprites to 0.25 on x, and levels 10 and up to 0.5. Level
		// 0 keeps whatever scale the sprites had.
		if (myVipLevel > 0 && myVipLevel < 10) 
		{
			currentNumTr.transform.localScale = new Vector3 (0.25f,1f,1f);
			nextNumTr.transform.localScale = new Vector3 (0.25f, 1f, 1f);

		}

		if (myVipLevel >= 10)
		{
			currentNumTr.transform.localScale = new Vector3 (0.5f,1f,1f);
			nextNumTr.transform.localScale = new Vector3 (0.5f, 1f, 1f);
		}
	}

    /// <summary>
    /// 判断VIP 
    /// </summary>
    private void IsVip()
    {
        bool isVipTimeOut = GameManager.GetInstance().PlayerManager.playerInfo.VipIsTimeOut();

        int myVipLevel = GameManager.GetInstance().PlayerManager.playerInfo.VIP_level;

		//0,11 时 特效比较小
		SetVIPNumLocalScale ();

        // Expired VIP: the current logo is grey with no crown. The next level shows in colour with
        // a crown, unless the player is already at the top level.
        if (isVipTimeOut)
        {
            Debug.LogError("Is  Not  VIP");
            VipUpExp();
            //显示VIP等级 
            ShowVipLogo(CurrentVipLevel, myVipLevel, 0, false);
            currentVipLe.spriteName = myVipLevel.ToString();
            if (myVipLevel == GameManager.GetInstance().VipInfoManager.GetMaxVipLevel().VipLevel)
            {
                // At the top level there is no next level, so its logo is hidden and a fixed text
                // replaces the gap message.
                NextVipLevel.gameObject.SetActive(false);
                
                Label.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin012");
              
            }
            else
            {
               nextVipLe.spriteName = (myVipLevel + 1) .ToString();
         
               ShowVipLogo(NextVipLevel,( myVipLevel + 1),  1, true);
               Label.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin013");
  
            }
        }
        else
        {
            Debug.LogError("Is VIP");
            VipUpExp();
            currentVipLe.spriteName = myVipLevel.ToString();
            if (myVipLevel == GameManager.GetInstance().VipInfoManager.GetMaxVipLevel().VipLevel)
            {
                // Active VIP: the current logo is coloured with a crown. At the top level,
                // TopRight, just shown by VipUpExp, is hidden again and the description label
                // takes its place.
                ShowVipLogo(CurrentVipLevel, myVipLevel, 1, true);

                NextVipLevel.gameObject.SetActive(false);
               
                TopRight.gameObject.SetActive(false);
                DescripLabel.gameObject.SetActive(true);
                DescripLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vip02") ;
            }
            else
            {
                ShowVipLogo(CurrentVipLevel, myVipLevel, 1, true);
                ShowVipLogo(NextVipLevel, (myVipLevel + 1), 1, true);
                 Label.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin013");
                nextVipLe.spriteName = (myVipLevel + 1).ToString();
            }
            
        }
        //VIP等级特殊处理 (after the plain level numbers above, which it replaces for 6 and 7)
        VIPLevelSpecialHandle();
    }

    /// <summary>
    /// VIP等级经验
    /// </summary>
    private void VipUpExp()
    {
        TopRight.gameObject.SetActive(true);
        PlayerDataClass.VIP_Info playerInfo = GameManager.GetInstance().PlayerManager.playerInfo;
        VipInfo currentVipInfo = GameManager.GetInstance().VipInfoManager.GetVipInfoByLevel(playerInfo.VIP_level);

        decimal currentExp = GameManager.GetInstance().PlayerManager.playerInfo.VIP_exp;

        // The gap is MaxExperience minus VIP_exp. With 300 of 1000 the gap reads 700 and the bar
        // sits at 0.3.
        Monerynum.text = (currentVipInfo.MaxExperience - playerInfo.VIP_exp).ToString();
        VIPCurrentExperLabel.text = currentExp + " / " + currentVipInfo.MaxExperience;

        // Level 0 keeps the bar empty whatever the experience.
        if (playerInfo.VIP_level == 0)
        {
            ExpProgressBar.sliderValue = 0;
        }
        else
        {
            ExpProgressBar.sliderValue = decimal.ToSingle(currentExp / currentVipInfo.MaxExperience);
        }

    }

    /// <summary>
    /// 生成商店物品按钮
    /// </summary>
    private void CreateGoodsButton(List<json_GoodsList> goodsInfo)
    {
        GameObject rechargeWindow = GameObject.Find("RechargeWindow");

        for (int i = 0; i < goodsInfo.Count; i++)
        {
            // The product with id "10000" is skipped while PlayerMonthCardTimeOut() returns false.
            // Its index is still used, so the button names can skip a number.
            if (goodsInfo[i].id == "10000" && !GameManager.GetInstance().PlayerManager.playerInfo.PlayerMonthCardTimeOut())
            {
                Debug.LogError("hide .....................");
            }
            else
            {
                GameObject instGoodButton = NGUITools.AddChild(GoodButtonRoot, GoodButton);
                instGoodButton.name = "GoodButton" + i;
                // Each button's fatherWindow is the RechargeWindow component on the object found
                // by name, so that object must exist in the scene.
                instGoodButton.GetComponent<NGUI_buttonBase>().fatherWindow = rechargeWindow.GetComponent<RechargeWindow>();
                instGoodButton.GetComponent<RechargeButton>().InitRechargeButton(goodsInfo[i]);
            }
        }
        UIGrid grid = GoodButtonRoot.GetComponent<UIGrid>();
        // Lays the buttons out horizontally, two per row, before the grid is told to reposition.
        grid.arrangement = UIGrid.Arrangement.Horizontal;
        grid.maxPerLine = 2;
        //特殊处理
        GoodButtonRoot.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 充值界面测试数据
    /// </summary>
    private void InitGoodsTestData()
    {
        // Runs only in the Unity editor. It removes every backslash from TestLabel's text, parses
        // the result with LitJson and stores it where CreateGoodsButton reads it.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            string jsonCode = TestLabel.text.Replace("\\", string.Empty);
            Android_SDK_Manager.jsonGoodsList = LitJson.JsonMapper.ToObject<List<json_GoodsList>>(jsonCode);
        }

    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        if (gameObjName == "CloseButton")
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");

			//[appstore特供]
			if (!AppleGenuineManager.isAppleGenuine || 
				AppleGenuineManager.isAppleGenuine && (GameManager.GetInstance().PlateForm == pvz_plantform.pps_store || GameManager.GetInstance().PlateForm == pvz_plantform.XIN_MA_BAN))
			{
				

				// 到5秒后再请求接口数据
              UnityUtilty.WaitToPlay(5f, new TimeOutEventDelegate(() =>
                {
                    // Sent only when the platform condition holds: not isAppleGenuine, or
                    // isAppleGenuine on pps_store or XIN_MA_BAN. The first-pay, RMB and month-card
                    // requests then go out together in one call.
                    List<NetRequestNode> requestList = new List<NetRequestNode>();
                    requestList.Add(GameManager.GetInstance().PlayerManager.GetFirstPayNetRequest());
                    requestList.Add(GameManager.GetInstance().PlayerManager.GetRMBNetRequest());


                    requestList.Add(GameManager.GetInstance().PlayerManager.GetMonthCardLeftTimeNetRequest());
                    
                    GameManager.GetInstance().PlayerManager.SendRequestSameTime(requestList);
                }));
			}

            // Hides the window at once. The delayed requests run after it is gone.
            this.HideWindow(true);
        }
    }

}
