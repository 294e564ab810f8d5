/*
 * Window listing the grow-up store's goods. initData takes the control's gid-keyed rows, empties
 * the grid, builds one GrowUpStoreGoodsItem per visible row from a template, and then asks the
 * grid to reposition. The close button hides the window.
 */
using System.Collections.Generic;
using UnityEngine;

public class GrowUpStoreWindow : NGUI_windowBase {

	GrowUpStoreWindowControl growupstoreCon; 

	public GameObject goodsItemTemplate;

	Dictionary<int,GrowUpStoreInfo> growupstoreData;

	public UILabel descrption;

	public UIButton cancelBtn;
	public UIButton buyBtn;

	public UIGrid grid;

	public void initData(Dictionary<int,GrowUpStoreInfo> data)
	{
		SetWindowCollider();

		this.growupstoreData = data;
		growupstoreCon = GameManager.GetInstance()
			.UIControlManager.GetControl<GrowUpStoreWindowControl>() as GrowUpStoreWindowControl;
		if(grid != null)
		{
			NGUIManager.ClearUIGrid(grid);

			foreach (GrowUpStoreInfo goodsInfo in data.Values) {
				CreateGoodsItem(goodsInfo);
			}
			grid.repositionNow = true;
		}
		else
		{
			Debug.Log("grid is null!");
		}
	}

	void CreateGoodsItem(GrowUpStoreInfo goodsInfo)
	{
		if(goodsInfo != null )
		{
				// Rows whose State is at or below Hide get no item.
				if(goodsInfo.State > (int)GrowUpStoreState.Hide)
				{ 
				GameObject goodsItemObj = Instantiate(goodsItemTemplate) as GameObject;
				goodsItemObj.name = goodsInfo.Gid.ToString();
				goodsItemObj.SetActive(true);

				GrowUpStoreGoodsItem goodsItem = goodsItemObj.GetComponent<GrowUpStoreGoodsItem>();
				// The item is filled before it is parented. After parenting, its local position
				// and scale are reset to zero and one, so each clone starts at the grid's origin
				// before the grid repositions it.
				goodsItem.InitGoodsData(goodsInfo);

				goodsItemObj.transform.parent = grid.transform;
				goodsItemObj.transform.localPosition = Vector3.zero;
				goodsItemObj.transform.localScale = Vector3.one;
			}
		}
		else
		{
			Debug.LogError("growupstoreData is null! or growConfigData is null!");
		}
	}

	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);
		switch(gameObjName)
		{
			case "CloseButton":
			{
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
				this.HideWindow(true);
				break;
			}
		}
	}

}
