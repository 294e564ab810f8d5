/*
 * Press-and-hold popup for the jewel mine pass-gate rewards, working like the help tips popup.
 * Pressing pops the window up from scale 0 and fills it through
 * JewelMinePassLevelRewardTipsWindow.initPanel; releasing shrinks it toward 0.3 and hides it.
 * SetJewelMinePassGateRewardTips must be called before the first press, or initPanel receives a
 * null list.
 */
using UnityEngine;
using System.Collections.Generic;

public class JewelMinePassLevelRewardTips : pvz_monobase 
{
	//通关奖励
	List<RewardToolInfo> passGateRewardInfor;
	//我有几率获得的奖励
	List<RewardToolInfo> zombiesMayRewardInfor;
	public GameObject PassLevelRewardTipsWindow;
	private bool isShowing = false;
	private bool isHiding = false;

	public void SetJewelMinePassGateRewardTips(List<RewardToolInfo> passGateRewardInfo)
	{
		passGateRewardInfor = passGateRewardInfo;
	}

	// Use this for initialization
	void Start ()
	{
		SetPassLevelRewardTipsWindowStateFalse();
	}

	private void addSoundForBtn()
	{
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
	}

	private void OnPress(bool isDown) 
	{
		if(isDown)
		{
			addSoundForBtn();
			ShowTips();
		}
		else
		{
			HideTips();
		}
	}
	
	#region tipsWindow show
	private void ShowTips()
	{
		if(!isShowing)
		{
			isShowing = true;
			SetPassLevelRewardTipsWindowStateTrue();
			
			PassLevelRewardTipsWindow.transform.localScale = UnityUtilty.GetVector3Zero();
			iTween.ScaleTo(PassLevelRewardTipsWindow, iTween.Hash ("scale", Vector3.one,
				"easetype", iTween.EaseType.easeOutBack, "time", 0.3f));

			// The panel is refilled on every show with whatever list is current, so a list set
			// while the popup is open appears on the next press.
			PassLevelRewardTipsWindow.GetComponent<JewelMinePassLevelRewardTipsWindow>().initPanel(transform, passGateRewardInfor);
		}
	}
	
	private void SetPassLevelRewardTipsWindowStateTrue()
	{
		PassLevelRewardTipsWindow.SetActive(true);
	}
	
	private void SetPassLevelRewardTipsWindowStateFalse()
	{
		isHiding = false;
		isShowing = false;
		PassLevelRewardTipsWindow.SetActive(false);
	}
	#endregion
	
	#region tipsWindow hide
	private void ChangeWindowSize(Vector3 vec)
	{
		PassLevelRewardTipsWindow.transform.localScale = vec;
	}
	
	private void HideTips()
	{
		if(!isHiding)
		{
			isHiding = true;
			// The shrink and the hide run through iTween callbacks named by string, so these two
			// method names must stay in step with this hash.
			iTween.ValueTo(this.gameObject, iTween.Hash("from", PassLevelRewardTipsWindow.transform.localScale, "to", Vector3.one * 0.3f,
				"easetype", iTween.EaseType.easeInExpo, "onupdate", "ChangeWindowSize", "time", 0.3f, "oncomplete", "SetPassLevelRewardTipsWindowStateFalse"));
		}
	}
	#endregion
}
