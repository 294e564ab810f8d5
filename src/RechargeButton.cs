/*
 * Shows one recharge product and starts its purchase through the SDK manager when clicked.
 * InitRechargeButton stores the product and fills its labels, and DoClickEvent buys by the stored
 * id.
 */
using UnityEngine;
using PlayerDataClass;

public class RechargeButton : NGUI_buttonBase
{
    public UILabel GoodsNameLabel;
    public UILabel GoodsPriceLabel;
    public UILabel desc1;
    public UILabel desc2;
    public UISprite IsHot;
    public UISprite IsNew;


    private json_GoodsList goodsInfo;

    /// <summary>
    /// 初始化物品按钮图标
    /// </summary>
    /// <param name="goodsInfo"></param>
    public void InitRechargeButton(json_GoodsList goodsInfo)
    {
        this.goodsInfo = goodsInfo;
        // The price label is the amount prefixed with the yuan sign.
        GoodsPriceLabel.text = "￥"+goodsInfo.amount.ToString();
        GoodsNameLabel.text = goodsInfo.name.ToString();
        desc1.text = goodsInfo.desc1;
        desc2.text = goodsInfo.desc2;
    }

    /// <summary>
    /// 按钮点击事件效果
    /// </summary>
    public override void DoClickEvent()
    {
        base.DoClickEvent();
        Debug.LogError(  "buy good:::"+   goodsInfo.id);
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        // Buys with the id of the product stored at init.
        Buy(goodsInfo.id);
    }



    public void Buy(string  toolId)
    {
        // On the XIN_MA_BAN platform the player's level is also passed to buy, as a string.
        if (GameManager.GetInstance().PlateForm == pvz_plantform.XIN_MA_BAN)
        {
            Android_SDK_Manager.sdkManager.buy(toolId , GameManager.GetInstance().PlayerManager.playerInfo.level.ToString() );
        }
        else
        {
            Android_SDK_Manager.sdkManager.buy(toolId);
        }
        
    }
}
