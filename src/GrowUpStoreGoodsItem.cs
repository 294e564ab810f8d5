/*
 * Fills one goods row of the grow-up store and wires up its buy button. InitGoodsData looks up the
 * row's price and rewards by gid through GrowUpStoreWindowControl, then sets the button caption,
 * icons and counts and attaches a click handler. A click checks the player's RMB balance and opens
 * an OptionWindow to confirm. On OK it sends BuyGrowUpStoreData, whose success callback updates
 * the local balance, gold and warehouse and grays the button through SetBuyButtonCanNotBuy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GrowUpStoreGoodsItem : pvz_monobase {

	//TextInfo
	#region 文本信息

	public List<UITexture> GoodsIcons;
	public List<UISprite> AddIcons;
	public UILabel BuyButtonName;
	public UIButton BuyButton;
	public List<UILabel> toolCount;

	#endregion

	//Method
	#region 内部方法

	private void SetBuyButtonCanNotBuy()
	{
		// Grays the first sprite and label found under the button and disables its collider, so
		// further clicks no longer reach the handler. The same step is used for a row that arrives
		// already bought.
		if(BuyButton != null)
		{
			UISprite BuyButtonSprite = BuyButton.GetComponentInChildren<UISprite>();
			BuyButtonSprite.spriteName = "GrayButton";
			UILabel BuyButtonLabel = BuyButton.GetComponentInChildren<UILabel>();
			BuyButtonLabel.effectStyle = UILabel.Effect.None;
			BuyButtonLabel.color = Color.gray;
			BuyButton.gameObject.collider.enabled = false;
		}
	}

	#endregion

	//Method
	#region 对外方法

	public void InitGoodsData(GrowUpStoreInfo goodsInfo)
	{
		GrowUpStoreWindowControl growupstoreCon = GameManager.GetInstance()
					.UIControlManager.GetControl<GrowUpStoreWindowControl>() as GrowUpStoreWindowControl;

		GrowUpConfigData growConfigData = growupstoreCon.
								GetGroupUpStoreConfigDataByGoodsId(goodsInfo.Gid);
		// A row whose config has a null reward list is left untouched: it gets no caption, no
		// icons and no click handler. The lookup must return a config for the gid, because a null
		// result would throw at this check.
		if(growConfigData.rewardTools != null)
		{

			if(goodsInfo.State == (int)GrowUpStoreState.Bought)
			{
			   SetBuyButtonCanNotBuy();
			}

			// The handler is attached even to a row already bought; only the disabled collider
			// keeps that row from being clicked.
			UIEventListener.Get(BuyButton.gameObject).onClick = delegate(GameObject go)
			{
					int Money = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count;
						// The balance check is local. With a price of 100 and a balance of 99, the
						// player hears the low sound and sees a banner, and no confirm window
						// opens.
						if(Money < growConfigData.price)
						{
							GameManager.GetInstance().AudioManager.AddSound("button_low");
							string str = GameManager.GetInstance().LanguageManager.
											GetLanguageByName("@window074");
							GameManager.GetInstance().NGUIManager.CreateErrorBanner(str);
							return;
						}
						string OptionString = GameManager.GetInstance().LanguageManager
							.GetLanguageByName("@GrowUpStoreBuyGoods",
												growConfigData.price.ToString(),
												string.Empty,
												string.Empty,
												string.Empty,
												string.Empty);
					if (growConfigData.RewardGold > 0)
					{
						OptionString += GameManager.GetInstance().LanguageManager.GetLanguageByName("@GrowUpStoreRewardGoldCoin",
												growConfigData.RewardGold.ToString(),
												null,
												null,
												null,
												null);
					}
						OptionWindow optionWin = GameManager.GetInstance().NGUIManager
										.OpenWindow<OptionWindow>("OptionWindow");
						optionWin.InitOptionWindow(OptionString, null, null);

						optionWin.OnClickCancelEvent = delegate()
						{
							optionWin.HideWindow(true);
						};
						
						optionWin.OnClickOkEvent = delegate()
						{
							growupstoreCon.BuyGrowUpStoreData(growConfigData.gid,
								delegate(System.Object obj)
								{
								// By the time this runs, the control's BuyGrShop reply handling
								// has already marked the row Bought. This callback applies the
								// purchase to the client's own balance, warehouse and gold.
								GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= growConfigData.price;
								for(int i = 0; i < growConfigData.rewardTools.Count; i++)
								{
									RewardToolInfo rewardTool = growConfigData.rewardTools[i];
									GameManager.GetInstance().WareHouseManager.AddTool(rewardTool.id,
											rewardTool.amount);
								}
								SetBuyButtonCanNotBuy();
								GameManager.GetInstance().PlayerManager.playerInfo.gold_count += growConfigData.RewardGold;
								string PurChaSucessString = GameManager.GetInstance().LanguageManager
													.GetLanguageByName("@MysticalStoreTalk16");
								GameManager.GetInstance().NGUIManager.CreateErrorBanner(PurChaSucessString);
								});
						};

			};

			BuyButtonName.text = GameManager.GetInstance().LanguageManager
				.GetLanguageByName("@GrowUpBuyButton",Convert.ToString(growConfigData.price),null,null,null,null);

			for(int i = 0; i < growConfigData.rewardTools.Count; i++)
			{
				RewardToolInfo rewardTool = growConfigData.rewardTools[i];
				// GoodsIcons and toolCount need at least as many entries as rewardTools, and
				// AddIcons needs one fewer. When a hidden icon parent is shown, any UIPanel on
				// this row is removed.
				if(!GoodsIcons[i].transform.parent.gameObject.activeSelf)
				{
					GoodsIcons[i].transform.parent.gameObject.SetActive(true);

					//Delete UIPanel.
					UIPanel UIPan = this.GetComponent<UIPanel>();
					if(UIPan != null)
					{
						Destroy(UIPan);
					}
				}
				GoodsIcons[i].mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(rewardTool.id);
				toolCount[i].text = "x" + rewardTool.amount;

				//Show add icon.
				if(i > 0)
				{
					// The plus signs sit between icons: with three tools, AddIcons[0] and
					// AddIcons[1] are shown.
					AddIcons[i - 1].gameObject.SetActive(true);
				}
			}
		}
	}

	#endregion
}
