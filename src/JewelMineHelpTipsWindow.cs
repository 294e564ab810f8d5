/*
 * Press-and-hold help popup. Pressing plays a click sound and pops HelpTipsWindow up from scale 0
 * to 1; releasing shrinks it toward 0.3 and then hides it. Two flags keep a show or a hide from
 * restarting while one is already under way.
 */
using UnityEngine;

public class JewelMineHelpTipsWindow : pvz_monobase 
{
	public GameObject HelpTipsWindow;
	private bool isShowing = false;
	private bool isHiding = false;
	
	// Use this for initialization
	void Start () 
	{
		SetHelpTipsWindowStateFalse();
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
			SetHelpTipsWindowStateTrue();
			
			HelpTipsWindow.transform.localScale = UnityUtilty.GetVector3Zero();
			iTween.ScaleTo(HelpTipsWindow, iTween.Hash ("scale", Vector3.one, 
				"easetype", iTween.EaseType.easeOutBack, "time", 0.3f));
		}
	}

	private void SetHelpTipsWindowStateTrue()
	{
		HelpTipsWindow.SetActive(true);
	}

	private void SetHelpTipsWindowStateFalse()
	{
		isHiding = false;
		isShowing = false;
		HelpTipsWindow.SetActive(false);
	}
	#endregion

	#region tipsWindow hide
	private void ChangeWindowSize(Vector3 vec)
	{
		HelpTipsWindow.transform.localScale = vec;
	}
	
	private void HideTips()
	{
		if(!isHiding)
		{
			isHiding = true;
			// iTween calls ChangeWindowSize and SetHelpTipsWindowStateFalse on this object by
			// name, so renaming either one stops the shrink or the hide. The hide also resets both
			// flags, so a new press is ignored until the hide finishes.
			iTween.ValueTo(this.gameObject, iTween.Hash("from", HelpTipsWindow.transform.localScale, "to", Vector3.one * 0.3f,
				"easetype", iTween.EaseType.easeInExpo, "onupdate", "ChangeWindowSize", "time", 0.3f, "oncomplete", "SetHelpTipsWindowStateFalse"));
		}
	}
	#endregion
}
