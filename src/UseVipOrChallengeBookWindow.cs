/*
 * Shows a two-choice window for using or buying VIP cards or challenge books, in the mode that
 * InitWindow stores in useToolType. InitWindow fills the labels, icons and stock counts. A click
 * on ToolItem1 or ToolItem2 reaches buttonEventBase, which picks that side's tool id and price for
 * the mode and passes the warehouse entry to OpenOptionDialogWin. That method opens an
 * OptionDialogWindow to use held items, or to buy when none are held, capped by hunt room and
 * RMB_count. The confirm callbacks send the request through WareHouseManager or PlayerManager and
 * update playerInfo on success.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Account_button_Type;
using PlayerDataClass;
using Debug = UnityEngine.Debug;
using PlayerData = DataCenter.PlayerData;

public class UseVipOrChallengeBookWindow : NGUI_windowBase
{
    public UILabel DescribeLabel;

    public UILabel LeftItemLabel;
    public UILabel RightItemLabel;
    public UILabel LeftItemAcount;
    public UILabel RightItemAcount;
    public UITexture LeftTexture;
    public UITexture RightTexture;

    /// <summary>
    /// Invoked by the close button before the window hides.
    /// </summary>
    public Action OnUseVipOrChallengeBookWindowCloseEvent;
    /// <summary>
    /// Invoked after a VIP card is used from stock or bought and used, once playerInfo holds the
    /// new VIP values.
    /// </summary>
    public Action OnUseVipCardSuess;
    public Action<AddVipTimeNetData> OnUseVipCardFail;

    /// <summary>
    /// Invoked after challenge books are used from stock, with the number of hunt times added: the
    /// used count for tool 6, five times it for tool 7.
    /// </summary>
    public Action<int> OnUseChallengeBookScuess; 
    public Action<int> OnUseChallengeBookFail;
    /// <summary>
    /// Set by InitWindow and read by the click handler and by the confirm callbacks. Those
    /// callbacks run later, so the mode held at callback time decides how a result is applied.
    /// </summary>
    UseToolType useToolType = UseToolType.UseVipCard;
    static Dictionary<string, int> tb = new Dictionary<string, int>
    {
      { "158", 158 },
      { "388", 388 },
       { "10", 10 },
        { "48", 48 },


    };

    /// <summary>
    /// Rebuilds labels, icons and the two stock counts for the given mode; it is called again after
    /// a successful use to refresh the counts. The left and right ids here, 499 and 500 or 6 and 7,
    /// are the same pairs buttonEventBase looks up on a click.
    /// </summary>
    public void InitWindow(UseToolType useToolType)
    {
        SetWindowCollider();

        this.useToolType = useToolType;
        // A mode outside the switch leaves both ids at 0, and the warehouse is then asked for tool
        // 0.
        int LeftToolID = 0, RightToolID = 0;


        switch (useToolType)
        {
            case UseToolType.UseVipCard:
                DescribeLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseVipCardDes");
                LeftItemLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseVipMouth");
                RightItemLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseVipQuarter");
                LeftTexture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(499);
                RightTexture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(500);
                LeftToolID = 499;
                RightToolID = 500;
                break;
            case UseToolType.UseChallengeBook:
                DescribeLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseChallengeBookDes");
                LeftItemLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseChallengeBookNormal");
                RightItemLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseChallengeBookHighLevel");
                LeftTexture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(6);
                RightTexture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(7);
                LeftToolID = 6;
                RightToolID = 7;
                break;
        }

        MyToolInfo LefttoolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(LeftToolID);
        // A tool absent from the warehouse shows a count of 0 instead of failing.
        if (LefttoolInfo != null)
        {
            LeftItemAcount.text = LefttoolInfo.ToolAmount.ToString();
        }
        else
        {
            LeftItemAcount.text = 0.ToString();
        }


        MyToolInfo RighttoolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(RightToolID);
        if (RighttoolInfo != null)
        {
            RightItemAcount.text = RighttoolInfo.ToolAmount.ToString();
        }
        else
        {
            RightItemAcount.text = 0.ToString();
        }
    }

    /// <summary>
    /// Takes the warehouse entry for the clicked tool and the price from buttonEventBase. A
    /// positive ToolAmount opens a use dialog capped by what the player may still consume;
    /// otherwise a buy dialog opens, capped by the RMB_count the player can spend.
    /// </summary>
    void OpenOptionDialogWin(MyToolInfo mytoolInfo, int price)
    {

        

        // In challenge-book mode, hunt_count is checked against the level's MaxHuntTimes before
        // anything else, and the call stops with a banner once the count has reached the cap. Both
        // the use and buy paths later add to hunt_count, so the room left is MaxHuntTimes minus
        // hunt_count.
        if (useToolType == UseToolType.UseChallengeBook)
        {
            int hunt_Count = GameManager.GetInstance().PlayerManager.playerInfo.hunt_count;
            PlayerDataClass.PlayerInfo playerInfo = GameManager.GetInstance().PlayerManager.playerInfo;
            var maxHuntTimes = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(playerInfo.level).MaxHuntTimes;


            Debug.LogError("hunt_Count::" + hunt_Count + " maxHuntTimes:: " + maxHuntTimes);

            if (hunt_Count >= maxHuntTimes)
            {
                var content = GameManager.GetInstance().LanguageManager.GetLanguageByName("@titleWindow01");
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(content);
                return;
            }
        }

        String usetToolName = mytoolInfo.GetToolInfo().ToolName;
        UnityEngine.Texture2D title_icon = GameManager.GetInstance().ToolManager.GetIconByImgID(mytoolInfo.GetToolInfo().ToolImgId);

        OptionDialogWindow option = null;

        if (mytoolInfo.ToolAmount > 0)
        {

           

            int canUseToolAmount;

            // Tool 7 adds five hunt times per item, so the room is divided by 5 with integer
            // division. Example: MaxHuntTimes 20 and hunt_count 8 leave 12, so at most 2 items;
            // with 4 left the result is 0 and a banner ends the call.
            if (mytoolInfo.ToolId == 7)
            {
                PlayerDataClass.PlayerInfo playerInfo = GameManager.GetInstance().PlayerManager.playerInfo;
                var maxHuntTimes = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(playerInfo.level).MaxHuntTimes;
                var useCount = maxHuntTimes - GameManager.GetInstance().PlayerManager.playerInfo.hunt_count;
                canUseToolAmount = useCount / 5;

                if (canUseToolAmount == 0)
                {
                    var content = GameManager.GetInstance().LanguageManager.GetLanguageByName("@titleWindow02");
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(content);
                    return;
                }
            }
            else
            {
                // Non-7 tools are capped by the remaining hunt room. VIP cards have nothing to do
                // with hunts, so in VIP-card mode the cap is the stock.
                PlayerDataClass.PlayerInfo playerInfo = GameManager.GetInstance().PlayerManager.playerInfo;
                var maxHuntTimes = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(playerInfo.level).MaxHuntTimes;
                var canUseCount = maxHuntTimes - GameManager.GetInstance().PlayerManager.playerInfo.hunt_count;
                canUseToolAmount = useToolType == UseToolType.UseVipCard ? mytoolInfo.ToolAmount : canUseCount;
            }

            // The dialog maximum is the smaller of stock and cap. Example: 5 books in stock with a
            // cap of 2 allow 2.
            int ActuallyToolAmount = mytoolInfo.ToolAmount > canUseToolAmount ? canUseToolAmount : mytoolInfo.ToolAmount;


            option = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");
            // The use dialog passes a price of 0; value in the callback below is the count the
            // player confirms.
            option.InitOptionDialogWindow(OptionDialogWindowUseType.UseForUsing, usetToolName, ActuallyToolAmount, 1,
                 1, MoneyType.GoldRoll, 0, title_icon);
            option.OnClickSureEvent = value =>
            {


                // The first callback of UseToolInWareHouse does nothing; the second handles the
                // result, which is read as AddVipTimeNetData in both modes.
                GameManager.GetInstance().WareHouseManager.UseToolInWareHouse(mytoolInfo.ToolId, value,
                                                     param =>
                                                     {
                                                         return;

                                                     }, param =>
                                                     {

                                                         AddVipTimeNetData data = param as AddVipTimeNetData;
                                                         Debug.LogError("============useOfToolResult============>>>>" + data.result);
                                                         if (data != null)
                                                         {
                                                             // The VIP fields are overwritten with the server's
                                                             // values rather than adjusted locally, and vaward is
                                                             // set to 1.
                                                             if (useToolType == UseToolType.UseVipCard)
                                                             {
                                                                 GameManager.GetInstance().PlayerManager.playerInfo.VIP_exp = (Decimal)data.vip_exp;
                                                                 GameManager.GetInstance().PlayerManager.playerInfo.VIP_level = data.vip_level;
                                                                 GameManager.GetInstance().PlayerManager.playerInfo.VIP_upexp = (Decimal)data.vip_upexp;
                                                                 GameManager.GetInstance().PlayerManager.playerInfo.VIP_endtime = (int)data.vip_etime;
                                                                 GameManager.GetInstance().PlayerManager.playerInfo.vaward = 1;

                                                                 if (OnUseVipCardSuess != null)
                                                                     OnUseVipCardSuess();

                                                                 // The banner text takes a duration string from the
                                                                 // two-argument FromatTimeStr. Example: 2 items of
                                                                 // tool 500 give 6 followed by the @vipwin011 text.
                                                                 GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName(
                                                                    "@VipTime_BuyScuess",
                                                                        FromatTimeStr(value, mytoolInfo.ToolId)));

                                                             }
                                                             else
                                                             {
                                                                 // Hunt times are added locally to match what was
                                                                 // used: value for tool 6 and value times 5 for tool
                                                                 // 7, e.g. 3 of tool 7 add 15.
                                                                 if (mytoolInfo.ToolId == 6)
                                                                 {
                                                                     GameManager.GetInstance().PlayerManager.playerInfo.hunt_count += value;

                                                                     if (OnUseChallengeBookScuess != null)
                                                                         OnUseChallengeBookScuess(value);
                                                                 }
                                                                 else if (mytoolInfo.ToolId == 7)
                                                                 {
                                                                     GameManager.GetInstance().PlayerManager.playerInfo.hunt_count += value * 5;


                                                                     if (OnUseChallengeBookScuess != null)
                                                                         OnUseChallengeBookScuess(value * 5);
                                                                     else
                                                                         Debug.LogError("OnUseChanllengeBook is null");
                                                                 }

                                                                 GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName(
                                                                      "@ChallengTimes_BuyScuess"));
                                                             }
                                                         }

                                                         // These steps run after the branch whatever data
                                                         // held: the used amount leaves the local warehouse,
                                                         // InitWindow refreshes the shown counts, and the
                                                         // window hides.
                                                         GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(mytoolInfo.ToolId, value);
                                                         InitWindow(useToolType);
                                                          HideWindow(true);

                                                     });


            };
        }
        else
        {

            // Buy path. Starting at 0 means a mode outside both branches ends at the banner below.
            int canBuyToolAmount = 0;

            if (useToolType == UseToolType.UseChallengeBook)
            {
                // In challenge-book mode the price passed in is replaced by 48 for tool 7 or 10
                // otherwise, and the dialog name becomes the challenge-times text.
                if(mytoolInfo.ToolId == 7)
                {
                    price = 48;
                }
                else
                {
                    price = 10;
                }

                usetToolName = GameManager.GetInstance().LanguageManager.GetLanguageByName("@JewelMine_ChallengeTimes");
                // 100 is the upper bound on what one purchase may offer, applied after the money
                // and room limits.
                canBuyToolAmount = 100;
                var maxHuntTimes = GameManager.GetInstance().PlayerManager.GetUserGradeLimitInfoByLevel(GameManager.GetInstance().PlayerManager.playerInfo.level).MaxHuntTimes;
                var useCount = maxHuntTimes - GameManager.GetInstance().PlayerManager.playerInfo.hunt_count;
                if (mytoolInfo.ToolId == 7)
                {
                    // Tool 7 offers the smallest of what RMB_count buys at 48, the room divided by
                    // 5, and 100. Example: RMB_count 500 buys 10 and room 17 allows 3, so 3 are
                    // offered; no room at all stops with a banner.
                    int MoneyCanBuyCount = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count / 48;
                    int canUseCount = useCount / 5;

                    if (canUseCount == 0)
                    {
                        var content = GameManager.GetInstance().LanguageManager.GetLanguageByName("@titleWindow03");
                        GameManager.GetInstance().NGUIManager.CreateErrorBanner(content);
                        return;
                    }

                    int num = MoneyCanBuyCount > canUseCount ? canUseCount : MoneyCanBuyCount;

                    canBuyToolAmount = num > canBuyToolAmount ? canBuyToolAmount : num;



                }
                else
                {
                    // Other challenge books offer the smallest of RMB_count / 10, the room, and
                    // 100. Example: RMB_count 35 and room 12 give 3.
                    int CanBuyCount = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count / 10;

                    int num = CanBuyCount > useCount ? useCount : CanBuyCount;


                    canBuyToolAmount = num > canBuyToolAmount ? canBuyToolAmount : num;

                }

            }

            else if (useToolType == UseToolType.UseVipCard)
            {
                // VIP cards are limited by money alone, e.g. RMB_count 400 at price 158 gives 2,
                // yet the VIP dialog below is initialised with an amount of 1.
                canBuyToolAmount = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count / price;
            }

            // A count of zero or less, from no money or no room, ends with a mode-specific banner
            // and no dialog.
            if (canBuyToolAmount <= 0)
            {
                string content = null;
                if (useToolType == UseToolType.UseVipCard)
                    content = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseVipWithOutMoney");

                else
                    content = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseChallengeBookWithOutMoney");

                GameManager.GetInstance().NGUIManager.CreateErrorBanner(content);
                return;
            }


            option = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");
            // VIP cards open as buy-and-use with an amount of 1 at the card price; challenge books
            // open as a plain purchase with canBuyToolAmount as the amount.
            if (useToolType == UseToolType.UseVipCard)
            {
                option.InitOptionDialogWindow(OptionDialogWindowUseType.UseForBuyingAndUsing, usetToolName, 1, 1, 1,
               MoneyType.GoldRoll, price, title_icon);
            }
            else
            {
                option.InitOptionDialogWindow(OptionDialogWindowUseType.UseForBuying, usetToolName,
                canBuyToolAmount, 1, 1,
               MoneyType.GoldRoll, price, title_icon);

            }


            // count is the amount confirmed in the dialog. The request is sent here, and the
            // dialog and this window hide right after sending, without waiting for the reply.
            option.OnClickSureEvent = count =>
            {

                


                switch (useToolType)
                {
                    case UseToolType.UseChallengeBook:
                        // The server is asked for hunt times, not books, so tool 7 requests count
                        // times 5. On success, the spend of count times price and the added hunt
                        // times are applied to playerInfo locally; failure does nothing.
                        GameManager.GetInstance().PlayerManager.BuyChallengeTimes(ChallengeTimesType.HuntingGrounds,
                             mytoolInfo.ToolId == 7 ? count * 5 : count, param =>
                             {

                                 GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= count * price;

                                 if (mytoolInfo.ToolId == 7)
                                 {
                                     GameManager.GetInstance().PlayerManager.playerInfo.hunt_count += count * 5;
                                 }
                                 else
                                 {
                                     GameManager.GetInstance().PlayerManager.playerInfo.hunt_count += count;
                                 }

                                 HideWindow(true);

                             }, param =>
                             {
                                 return;
                             });

                        break;

                    case UseToolType.UseVipCard:

                        // BuyAndUseVipCard receives only the tool id, while the money deducted
                        // locally is count times price.
                        GameManager.GetInstance().WareHouseManager.BuyAndUseVipCard(mytoolInfo.ToolId,
                                                       param =>
                                                       {
                                                           return;
                                                       },
                                                       param =>
                                                       {
                                                           AddVipTimeNetData AddVipTimeData = param as AddVipTimeNetData;

                                                           GameManager.GetInstance().PlayerManager.playerInfo.VIP_exp = (Decimal)AddVipTimeData.vip_exp;
                                                           GameManager.GetInstance().PlayerManager.playerInfo.VIP_level = AddVipTimeData.vip_level;
                                                           GameManager.GetInstance().PlayerManager.playerInfo.VIP_upexp = (Decimal)AddVipTimeData.vip_upexp;

                                                           // addTime needs the old VIP_endtime, so it is
                                                           // computed before the next step overwrites it; it is
                                                           // only logged.
                                                           int addTime = AddVipTimeData.vip_etime - GameManager.GetInstance().PlayerManager.playerInfo.VIP_endtime;


                                                           GameManager.GetInstance().PlayerManager.playerInfo.VIP_endtime = AddVipTimeData.vip_etime;
                                                           GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= count * price;
                                                           GameManager.GetInstance().PlayerManager.playerInfo.vaward = 1;

                                                           Debug.LogError("add time---------------------------------" + addTime);


                                                           // The one-argument FromatTimeStr reports one card's
                                                           // duration: 1 for tool 499, 3 for tool 500.
                                                           GameManager.GetInstance().NGUIManager.CreateErrorBanner(
                                                               GameManager.GetInstance().LanguageManager.GetLanguageByName("@VipTime_BuyScuess",
                                                               FromatTimeStr(mytoolInfo.ToolId), null, null, null, null));


                                                           if (OnUseVipCardSuess != null)
                                                           {
                                                               OnUseVipCardSuess();

                                                           }



                                                           return;
                                                       });
                        break;
                }


                option.HideWindow(true);
                HideWindow(true);
            };




        }


    }


    string FromatTimeStr(int vipCardCount, int toolId)
    {
        if (toolId == 499)
        {
            return vipCardCount + GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin011");
        }
        else if (toolId == 500)
        {
            return (vipCardCount * 3) + GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin011");
        }

        return null;

    }

    /// <summary>
    /// Same text for a single card, used after buying one.
    /// </summary>
    string FromatTimeStr(int toolId)
    {
        if (toolId == 499)
        {
            return 1 + GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin011");
        }
        else if (toolId == 500)
        {
            return 3 + GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin011");
        }

        return null;

    }



    /// <summary>
    /// Routes clicks by GameObject name after the base handler. Each item button plays a sound and
    /// picks the id and price for its side in the current mode: 499 at 158 or 6 at 10 on the left,
    /// 500 at 388 or 7 at 48 on the right. It then passes the warehouse entry on, while the close
    /// button fires the close event and hides.
    /// </summary>
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        int LeftToolID = 0, RightToolID = 0, LeftToolPrice = 0, RightToolPrice = 0;

        MyToolInfo LeftTool = null, RightTool = null;
        switch (gameObjName)
        {
            case "ToolItem1":

                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                switch (useToolType)
                {
                    case UseToolType.UseVipCard:
                        LeftToolID = 499;
                        LeftToolPrice = 158;

                        break;
                    case UseToolType.UseChallengeBook:
                        LeftToolID = 6;
                        LeftToolPrice = 10;
                        break;
                }

                LeftTool = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(LeftToolID);

                OpenOptionDialogWin(LeftTool, LeftToolPrice);
                break;
            case "ToolItem2":

                GameManager.GetInstance().AudioManager.AddSound("button_normal");

                switch (useToolType)
                {
                    case UseToolType.UseVipCard:
                        RightToolID = 500;
                        RightToolPrice = 388;
                        break;
                    case UseToolType.UseChallengeBook:
                        RightToolID = 7;
                        RightToolPrice = 48;
                        break;
                }

                RightTool = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(RightToolID);
                OpenOptionDialogWin(RightTool, RightToolPrice);


                break;
            case "CloseBtn":

                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                if(OnUseVipOrChallengeBookWindowCloseEvent != null)
                {
                    OnUseVipOrChallengeBookWindowCloseEvent();
                }
                HideWindow(true);
                break;
        }
    }


}
