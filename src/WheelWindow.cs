/*
 * Shows a prize wheel with its reward slots, its active date range and its draw buttons, and
 * animates a spin that lands on the prize the server returned. InitWheelWindow fills the slots,
 * the date label and the buttons from the dial info. SetDialLotteryInfo must store the draw result
 * before BeginWheel picks the matching slot and lets FixedUpdate turn the wheel. FixedUpdate
 * counts laps, slows the wheel in two stages, snaps it onto the slot and stops it.
 * OpenRewardInfoWinodw then grants the prize, asks the control for fresh dial info and restores
 * the buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class WheelWindow : NGUI_windowBase
{
	public UIButton ButtonStart;
	public UIButton ButtonFast;
	public UILabel dateLabel;

	public List<GameObject> rewardsIco;
	public Transform wheel;
	int limitAngle;
	int rewardIndex;

	/// <summary>
	/// Speeds are degrees of z rotation per physics step and are negative while spinning; accel1
	/// and accel2 are per-second rates that are scaled by fixedDeltaTime when applied.
	/// </summary>
	float speed, speed1;
	int circleCount;
	float accel1, accel2;
	bool isOn = false;
	/// <summary>
	/// Public, but BeginWheel overwrites it for each spin whose slot is found.
	/// </summary>
	public float lastDistance = 30;
	bool circleCountFlag = true;
	float circleCountAngle = 10;


	private WheelDataClass.DialInfoInfo dialInfoDate;
	private WheelDataClass.DialLotteryInfo lotteryInfo;
	private WheelWindowControl wheelControl;

	//关闭
	public NGUI_buttonBase CloseButton;


	public void SetDialLotteryInfo (WheelDataClass.DialLotteryInfo lotteryInfo)
	{
		this.lotteryInfo = lotteryInfo;
	}

	public void InitWheelWindow (WheelDataClass.DialInfoInfo dialDateInfo, WheelWindowControl wheelControl)
	{
		this.dialInfoDate = dialDateInfo;
		this.wheelControl = wheelControl;
		this.TimeHandle ();
		InitRewards ();
		DefaultButtonStatus ();
	}

	void TimeHandle ()
	{
		string st003 = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@IOS_date003");
		string st001 = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@IOS_date001");
		string st002 = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@IOS_date002");
		string dateFormat = "yyyy" + st003 + "MM" + st001 + "dd" + st002;

		DateTime dtEnd = GetTime (dialInfoDate.et.ToString ());	
		DateTime dtStart = GetTime (dialInfoDate.st.ToString ());
		dateLabel.text = dtStart.ToString (dateFormat) + "-" + dtEnd.ToString (dateFormat);
	}

	private DateTime GetTime (string timeStsmp)
	{
		DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime (new DateTime (1970, 1, 1));  
		// Appending seven zeros multiplies the seconds by 10,000,000, giving 100-nanosecond ticks;
		// "86400" becomes 864,000,000,000 ticks, one day after the local epoch. A string that is
		// not an integer makes long.Parse throw.
		long ticks = long.Parse (timeStsmp + "0000000"); 
		TimeSpan toNow = new TimeSpan (ticks); 
		return epoch.Add (toNow);
	}

	public void ResetRotation ()
	{
		circleCount = 0;
		speed = Time.fixedDeltaTime * -300f;
		speed1 = Time.fixedDeltaTime * -140f;
		// Makes speed fall from speed to speed1 over one 360 degree turn, from v*v − v1*v1 =
		// 2·a·360. With fixedDeltaTime 0.02, speed is −6 and speed1 is −2.8, so accel1 = (36 −
		// 7.84) / 720 / 0.02 ≈ 1.956 and each step adds about 0.039.
		accel1 = (speed * speed - speed1 * speed1) / 720 / Time.fixedDeltaTime;
		circleCountFlag = true;
	}

	private void InitRewards ()
	{
		ResetRotation ();
		// rewardsIco needs at least as many entries as there are dial rewards; slot i shows reward
		// i.
		for (int i = 0; i < dialInfoDate.reward.Count; i++) {
			UITexture ico = rewardsIco [i].GetComponentInChildren<UITexture> ();
			ico.material = new Material (ico.material);
			ico.mainTexture = GameManager.GetInstance ().ToolManager.GetIconByToolID (dialInfoDate.reward [i].id);
			ico.transform.localScale = new Vector3 (70, 70, 0);
			UILabel shuliang = rewardsIco [i].GetComponentInChildren<UILabel> ();
			shuliang.text = dialInfoDate.reward [i].amount.ToString ();
			rewardsIco [i].GetComponent<WheelToolTips> ().SetToolButtonId (dialInfoDate.reward [i].id);
		}
	}

	void FixedUpdate ()
	{
		if (isOn) {
			//转轮方式
			wheel.Rotate (new Vector3 (0, 0, speed), Space.World);
			// A lap is counted when the z angle drops below circleCountAngle, and counting stays
			// off until the angle is back at or above it, so each pass counts once; a wheel
			// already below 10 degrees counts a lap on the first step.
			if (circleCountFlag) {
				if (wheel.localEulerAngles.z < circleCountAngle) {
					circleCount += 1;
					circleCountFlag = false;
					if (circleCount == 3) {
						speed1 = speed;
						// On the third lap the current speed (about −2.8) must reach zero over
						// lastDistance degrees; with lastDistance 420, accel2 = 7.84 / 840 / 0.02
						// ≈ 0.467.
						accel2 = speed1 * speed1 / (2 * lastDistance) / Time.fixedDeltaTime;
					}
				}
			} else {
				if (wheel.localEulerAngles.z >= circleCountAngle) {
					circleCountFlag = true;
				}
			}

			//减速  
			if (circleCount == 2 && speed < 0) {
				speed += Time.fixedDeltaTime * accel1;
			}
			if (circleCount >= 3 && speed < 0) {
				speed += Time.fixedDeltaTime * accel2;
			} else if (speed > 0) {
				// Speed turns positive by overshooting zero or from the 0.001 the snap sets; the
				// wheel then stops, and the reward opens only for has_free 0 or 1.
				speed = -1;
				isOn = false;
				if(dialInfoDate.has_free == 1)
				{
					//免费抽取
					StartCoroutine (OpenRewardInfoWinodw ());
				}
				if(dialInfoDate.has_free == 0)
				{
					StartCoroutine (OpenRewardInfoWinodw ());
				}

			}
			//转到特定位置

			if (circleCount == 4) {
				// On lap four the wheel is snapped to limitAngle + 2 once its angle lies between
				// 10 and limitAngle; index 2 gives 286, so it rests at 288, and the tiny positive
				// speed stops it on the next step.
				if (wheel.localEulerAngles.z < limitAngle) {
					if (wheel.localEulerAngles.z > circleCountAngle && rewardIndex != 0) {
						wheel.localEulerAngles = new Vector3 (wheel.localEulerAngles.x, wheel.localEulerAngles.y, limitAngle + 2);
						speed = 0.001f;
					}
				}
			}

			//转到特定位置
			if (circleCount == 4 && rewardIndex == 0) {
				// Index 0 uses a lower bound of 15: limitAngle 346, resting at 348.
				if (wheel.localEulerAngles.z < limitAngle) {
					if (wheel.localEulerAngles.z > 15) {
						wheel.localEulerAngles = new Vector3 (wheel.localEulerAngles.x, wheel.localEulerAngles.y, limitAngle + 2);
						speed = 0.001f;
					}
				}
			}
		}
	}

	public void BeginWheel ()
	{
		int indexA = 0; 
		int i = 0;
		for (; i < dialInfoDate.reward.Count; i++) {
			// Only tools[0] steers the wheel, and it must exist; FinishEvent still grants every
			// item of a multi-item result.
			if (dialInfoDate.reward [i].id == lotteryInfo.tools [0].id && dialInfoDate.reward [i].amount == lotteryInfo.tools [0].amount) {
				isOn = true;
				rewardIndex = i;
				// Each index is 30 degrees further round, so the wheel rests at 348 − 30·i;
				// lastDistance adds one lap, 30·i and 0 to 19 random degrees.
				limitAngle = 360 - i * 30 - 14;
				lastDistance = i * 30 + 360 + UnityEngine.Random.Range (0, 20);
				break;
			} else if (dialInfoDate.reward [i].id == lotteryInfo.tools [0].id && dialInfoDate.reward [i].amount != lotteryInfo.tools [0].amount) {
				indexA = i; 
			}
		}
		// If no slot holds the tool with its amount (its id is not on the wheel, or only with a
		// different amount), the spin is skipped and the reward is shown at once.
		if (i == dialInfoDate.reward.Count) {
			isOn = false;
			StartCoroutine (OpenRewardInfoWinodw ());
		}
	}

	IEnumerator OpenRewardInfoWinodw ()
	{
		yield return new WaitForSeconds (1.5f);

		//根据奖励的工具信息弹出窗口展示奖励工具
		FinishEvent (lotteryInfo.tools);
		WheelWindowControl con = GameManager.GetInstance ().UIControlManager.GetControl<WheelWindowControl> () as WheelWindowControl;
		if (con != null) {
			// Fresh dial info is requested and the buttons are restored; ResetRotation then clears
			// the lap count for the next spin.
			con.RequestGetLotteryInfo ();
			DefaultButtonStatus ();
		}
		ResetRotation ();
	}

	public void FinishEvent (List<RewardToolInfo> rewardToolList)
	{
		RewardWindow wind = GameManager.GetInstance ().NGUIManager.OpenWindow<RewardWindow> ("RewardWindow");
		// Each entry is also credited to the warehouse on this side.
		wind.InitRewadWindow (rewardToolList, null, false);

		foreach (RewardToolInfo rew in rewardToolList) {
			GameManager.GetInstance ().WareHouseManager.AddTool (rew.id, rew.amount);
		} 
	}

	void addSoundForBtn (int state)
	{
		if (state == 1) {
			GameManager.GetInstance ().AudioManager.AddSound ("button_normal");
		} else if (state == 2) {
			GameManager.GetInstance ().AudioManager.AddSound ("button_low");
		}
	}

	/// <summary>
	/// The base handler runs first; names other than these three do nothing more here.
	/// </summary>
	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);
		switch (gameObjName) {
		case "CloseButton":
			addSoundForBtn (1);
			PictureWindowControl pictures = GameManager.GetInstance ().UIControlManager.GetControl<PictureWindowControl> () as PictureWindowControl;
			pictures.OpenMainWindow ();//打开主界面
			this.HideWindow (true);
			break;

		case "ButtonFast":
			addSoundForBtn (1);
			WheelTipsWnidow wheelTipWindow = wheelControl.OpenWheelTipsWindow ();
			wheelTipWindow.InitTwiceWindow ();
			break;

		case "ButtonStart":
			addSoundForBtn (1);
			if (dialInfoDate.has_free == 1) {
				wheelControl.OpenWheelTipsWindow ().InitWheelGratisWnidow ();
			} else {
				wheelControl.OpenWheelTipsWindow ().InitWheelOnceWnidow ();	
			}

			break;
		}
	}

	public void DefaultButtonStatus ()
	{
		UISlicedSprite buttonzoom = ButtonStart.GetComponentInChildren<UISlicedSprite> ();
		UILabel buttonLabel = ButtonStart.GetComponentInChildren<UILabel> ();
		// If the sprite or the label is missing, that button's collider is left as it is;
		// CloseButton is enabled regardless.
		if (buttonLabel != null && buttonzoom != null) {
			ButtonStart.collider.enabled = true;
			buttonzoom.spriteName = "AddAllBtn";
			buttonLabel.effectStyle = UILabel.Effect.Shadow;
			buttonLabel.effectColor = Color.black;
			buttonLabel.color = Color.yellow;
			if (dialInfoDate.has_free == 1) {
				buttonLabel.text = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@BigWheel_FreeDraw");
			} else if (dialInfoDate.has_free == 0) {
				buttonLabel.text = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@BigWheel_StartDraw");
			}
		}

		UISlicedSprite buttonzoomFast = ButtonFast.GetComponentInChildren<UISlicedSprite> ();
		buttonLabel = ButtonFast.GetComponentInChildren<UILabel> ();
		if (buttonLabel != null && buttonzoomFast != null) {
			ButtonFast.collider.enabled = true;
			buttonzoomFast.spriteName = "AddAllBtn";
			buttonLabel.effectStyle = UILabel.Effect.Shadow;
			buttonLabel.effectColor = Color.black;
			buttonLabel.color = Color.yellow;
			buttonLabel.text = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@BigWheel_DrawTen");
		}

		CloseButton.collider.enabled = true;
	}

	public void DisableButton ()
	{
		UISlicedSprite buttonzoom = ButtonStart.GetComponentInChildren<UISlicedSprite> ();
		UILabel buttonLabel = ButtonStart.GetComponentInChildren<UILabel> ();
		// Grey styling with colliders off, Close included, keeps every button from being pressed
		// while the wheel turns.
		if (buttonLabel != null && buttonzoom != null) {
			buttonzoom.spriteName = "GrayButton";
			ButtonStart.collider.enabled = false;
			buttonLabel.effectStyle = UILabel.Effect.Shadow;
			buttonLabel.effectColor = new Color (0.7294118f, 0.7294118f, 0.7294118f);
			buttonLabel.color = new Color (0.20392157f, 0.20392157f, 0.20392157f);
			if (dialInfoDate.has_free == 1) {
				buttonLabel.text = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@BigWheel_FreeDraw");
			} else if (dialInfoDate.has_free == 0) {
				buttonLabel.text = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@BigWheel_StartDraw");
			}
		}

		UISlicedSprite buttonzoomFast = ButtonFast.GetComponentInChildren<UISlicedSprite> ();
		buttonLabel = ButtonFast.GetComponentInChildren<UILabel> ();
		if (buttonLabel != null && buttonzoomFast != null) {
			ButtonFast.collider.enabled = false;
			buttonzoomFast.spriteName = "GrayButton";
			buttonLabel.effectStyle = UILabel.Effect.Shadow;
			buttonLabel.effectColor = new Color (0.7294118f, 0.7294118f, 0.7294118f);
			buttonLabel.color = new Color (0.20392157f, 0.20392157f, 0.20392157f);
			buttonLabel.text = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@BigWheel_DrawTen");
		}

		CloseButton.collider.enabled = false;
	}
}
