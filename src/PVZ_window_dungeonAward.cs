/*
 * Shows the reward window for one dungeon scene, with two tabs (completion score and medal count),
 * four reward boxes and a claim button. InitAllData fills the fixed texts and filters both reward
 * lists by the current scene id, then builds the item icons, progress bar and button. begin and
 * the click handler use SetBoxState to highlight boxes and GetAwardButtonState to gate the claim
 * button. The selected box is held only as a name in currentbox and found again with
 * GameObject.Find, so the scene objects must be named box0 to box3. Claiming opens a RewardWindow,
 * and only its OK callback sends the claim and adds the tools to the warehouse.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PVZ_window_dungeonAward : NGUI_windowBase
{

	/// <summary>
	/// Holds the threshold of the next claimable reward for each tab: integral for completion,
	/// medal for medals. The code treats a value of 0 as nothing left to claim and locks every box.
	/// </summary>
	public GetAwardState AwardState;
	public UILabel finishText;
	public UILabel medalText;
	public UILabel quyuText;
	public UILabel quyuname;
	public UILabel tipsText;
    public UILabel currentfinishText;
    public UILabel currentfinish;
	public UILabel awardText;
	public UILabel buyText;
	public UILabel getawardText;
    /// <summary>
    /// The completion rewards whose senceid matches the current scene, in the order the dictionary
    /// yields them; index i is read as the reward of box i. Stays null until InitAwardInfo finds a
    /// match.
    /// </summary>
    private List<FinishAward> FinishAwardInfo;
    /// <summary>
    /// The medal rewards for the current scene; each entry's extent is the medal count its box
    /// needs. Indexes 0 to 3 are read directly, so four entries are expected.
    /// </summary>
    private List<FinishAward> MedalAwardInfo;
	public GameObject root;
	public GameObject Button;
    public UICheckbox AwardFinish;
    public UICheckbox AwardMedal;
    public UISlicedSprite front;
    /// <summary>
    /// The completion score, set from outside before InitAllData runs. It is compared with the
    /// integral thresholds 15, 45, 75 and 100.
    /// </summary>
    public int Progressbarvalue;
    /// <summary>
    /// Fraction of the bar to fill, capped at 1 before it scales the front sprite.
    /// </summary>
    private float bar;
    /// <summary>
    /// Stays -1 until InitProgressbar runs with the medal tab checked and reads the scene's tool
    /// amount.
    /// </summary>
    public int MedalCount = -1;
    public UILabel box1num;
    public UILabel box2num;
    public UILabel box3num;
    public UILabel box4num;
    /// <summary>
    /// Array order matters: Array.IndexOf(Boxs, GetCurrentbox()) turns the selected box into the
    /// index of its entry in the reward lists.
    /// </summary>
    public GameObject[] Boxs = new GameObject[4];
    public GameObject GetAwardButton;
    public GameObject BuyButton;
    /// <summary>
    /// Starts on the first box, so the first icon build and highlight refer to box0.
    /// </summary>
    private string currentbox = "box0";

    public GameObject GetCurrentbox()
    {
        // GameObject.Find looks up an active object by name, so the selected box must be active
        // and uniquely named.
        return GameObject.Find(currentbox).gameObject;
    }
    public void SetCurrentbox(string box)
    {
        currentbox = box;
    }

    /// <summary>
    /// Applies the box highlight for whichever tab is checked, then locks the window when integral
    /// is 0. Only integral is tested here, not medal.
    /// </summary>
    protected override void begin()
    {
        base.begin();
        if (AwardFinish.isChecked)
        {
            SetBoxState(Progressbarvalue, AwardState.integral);
        }
        else
        {
            SetBoxState(MedalCount, AwardState.medal);
        }
        //判断如何已经领取，把所有开宝箱子按钮禁用，同时盒子变灰
        if(AwardState.integral==0)
        {
            for (int i = 0; i < Boxs.Length; i++)
            {
                Debug.Log("4个奖励都已领取");
                // With the collider off, a box no longer raises click events to buttonEventBase.
                Boxs[i].GetComponent<BoxCollider>().enabled = false;
                Boxs[i].GetComponentInChildren<UISprite>().color =Color.gray;
            }

            // Removes the item icons, because nothing remains to show for a finished set.
            for (int i = 0; i < root.transform.childCount; i++)
            {
                GameObject g = root.transform.GetChild(i).gameObject;
                GameObject.Destroy(g);
            }
        }
        
    }
    //所有信息初始化
    public void InitAllData()
	{
        // Order matters: the texts come first, and the filtered lists must exist before the icon
        // build and the progress bar index into them.
        InitFixed();
        InitAwardInfo();
        if (AwardState.integral != 0)
        {
            // With integral 0 nothing is left to claim, so no item icons are built; otherwise the
            // current box's items are.
            InitAwardButton(Array.IndexOf(Boxs, GetCurrentbox()),FinishAwardInfo);
        }
        // InitProgressbar also sets MedalCount when the medal tab is checked, so it runs before
        // the button state is set.
        InitProgressbar();
        InitGetAwardButton();
	}
    //领取按钮初始化
    private void InitGetAwardButton()
    {
        // Enables the claim button only when the score reaches the threshold and the selected box
        // is the one tied to that threshold. Example: integral 45, box1 selected and
        // Progressbarvalue 50 enable it. With a score of 50 and box2 selected, the button is left
        // as it was.
        Debug.LogError("1");
        if (Progressbarvalue >= AwardState.integral)
        {

            if ((AwardState.integral == 15 && GetCurrentbox().name == "box0") ||(AwardState.integral==45&&GetCurrentbox().name=="box1")||(AwardState.integral==75&&GetCurrentbox().name=="box2")||(AwardState.integral==100&&GetCurrentbox().name=="box3"))
            {
                Debug.LogError("2");
                GetAwardButton.GetComponent<BoxCollider>().enabled = true;
                GetAwardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "SureBtn";
                GetAwardButton.GetComponentInChildren<UISlicedSprite>().color = Color.white;
                // The box's second child sprite is set to white as well, marking the claimable
                // box.
                GetCurrentbox().gameObject.transform.GetChild(1).gameObject.GetComponent<UISprite>().color = Color.white;
            }
            
        }
        else if (Progressbarvalue < AwardState.integral)
        {
            Debug.LogError("3");
            GetAwardButton.GetComponent<BoxCollider>().enabled = false;
            GetAwardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "GrayButton";
            GetAwardButton.GetComponentInChildren<UISlicedSprite>().color = Color.white;
        }
        // This check runs last, so with integral 0 the button ends up disabled and grey whatever
        // the branches above did.
        if(AwardState.integral==0)
        {
            Debug.LogError("4");
            GetAwardButton.GetComponent<BoxCollider>().enabled = false;
            GetAwardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "GrayButton";
            GetAwardButton.GetComponentInChildren<UISlicedSprite>().color = Color.white;
        }
    }
    //初始化固定文本信息
    private void InitFixed()
	{
		// Every visible label is filled from language keys, so the texts follow the current
		// language.
		finishText.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@dungeonAward001");
		medalText.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@dungeonAward002");
		quyuText.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@dungeonAward003");
        currentfinishText.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@dungeonRank001");		
		awardText.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@dungeonAward004");
		buyText.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@dungeonAward005");
		getawardText.text=GameManager.GetInstance().LanguageManager.GetLanguageByName("@dungeonAward006");
        //初始化当前副本进度
        currentfinish.text = Progressbarvalue.ToString();
        //初始化副本名字
        switch (GameManager.GetInstance().FuBenManager.GetsenceID())
        {
            case 1:
                quyuname.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenName1");
                break;
            case 2:
                quyuname.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenName2");
                break;
            case 3:
                quyuname.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenName3");
                break;
            case 4:
                quyuname.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenName4");
                break;
        }
	}
    //初始化奖励信息
    private void InitAwardInfo()
    {
        // Both dictionaries hold rewards for every scene; only entries whose senceid equals the
        // current scene are kept.
        Dictionary<int, FinishAward> FinishAwardDict= GameManager.GetInstance().FuBenManager.GetWorldFuBenFinishAwardDict();
        Dictionary<int, FinishAward> MedalAwardDict= GameManager.GetInstance().FuBenManager.GetWorldFuBenMedalAwardDict();
        foreach (var item in FinishAwardDict.Values)
        {
            if(item.senceid==GameManager.GetInstance().FuBenManager.GetsenceID())
            {
                if(FinishAwardInfo==null)
                {
                    FinishAwardInfo = new List<FinishAward>();
                }
                // Each call appends matching entries to the existing list rather than replacing
                // it.
                FinishAwardInfo.Add(item);

            }            
        }
        foreach (var item in MedalAwardDict.Values )
        {
            if(item.senceid==GameManager.GetInstance().FuBenManager.GetsenceID())
            {

                if(MedalAwardInfo==null)
                {
                    MedalAwardInfo = new List<FinishAward>();
                }
                MedalAwardInfo.Add(item);
            }
        }
    }
    //初始化进度条
    private void InitProgressbar()
    {
        // The completion tab uses fixed box labels and a scale of 100. The medal tab takes its
        // labels and scale from the medal list.
        if (AwardFinish.isChecked)
        {
            box1num.text = "15";
            box2num.text = "45";
            box3num.text = "75";
            box4num.text = "100";
            currentfinish.text = Progressbarvalue.ToString();
            // Example: a score of 60 gives bar 0.6, so the front sprite is 330 wide out of a full
            // 550. A score of 120 is capped at 1, giving 550.
            bar = (float)Progressbarvalue / (float)100;
            if (bar > 1)
            {
                bar = 1;
            };
            front.transform.localScale = new Vector3(550 * bar, front.transform.localScale.y, 1);
            // A positive or zero difference means the threshold is reached. The tip then shows the
            // threshold itself, not the difference.
            int count = Progressbarvalue - AwardState.integral;
            if (count >= 0)
            {//说明可以领取，可以领取数量为：AwardState.integral

                count = AwardState.integral;
                tipsText.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenCanGetAward", count.ToString(), string.Empty, string.Empty, string.Empty, string.Empty);
            }
            else if (count < 0)//说明还缺点，缺的点数
            {

                // Example: score 60 against threshold 75 gives -15, and the tip shows 15 as the
                // points still missing.
                tipsText.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@dungeonAward007", (Math.Abs(count)).ToString(), string.Empty, string.Empty, string.Empty, string.Empty);
            }
        }
        else if (AwardMedal.isChecked == true)//如果为勋章进度，则
        {            
            // The box labels show each medal reward's required count, so they follow the data
            // instead of the fixed 15/45/75/100.
            this.box1num.text = MedalAwardInfo[0].extent.ToString();
            this.box2num.text = MedalAwardInfo[1].extent.ToString();
            this.box3num.text = MedalAwardInfo[2].extent.ToString();
            this.box4num.text = MedalAwardInfo[3].extent.ToString();
            Dictionary<int, MyToolInfo> toolDic = GameManager.GetInstance().WareHouseManager.GetToolList();//工具对应的ID为：644,645,646,647       　　
            int SenceId = GameManager.GetInstance().FuBenManager.GetsenceID();
            // The scene id picks which tool's amount counts as the medal total. A missing tool
            // counts as 0, and an unknown scene leaves MedalCount unchanged.
            switch (SenceId)
            {
                case 1:
                    if (toolDic.ContainsKey(644))
                    {
                        MedalCount = toolDic[644].ToolAmount;
                    }
                    else
                    {
                        MedalCount = 0;
                    }
                    break;
                case 2:
                    if (toolDic.ContainsKey(645))
                    {
                        MedalCount = toolDic[645].ToolAmount; 
                    }
                    else
                    {
                        MedalCount = 0;
                    }
                    break;
                case 3:
                    if (toolDic.ContainsKey(646))
                    {
                        MedalCount = toolDic[646].ToolAmount;
                    }
                    else
                    {
                        MedalCount = 0;
                    }
                    break;
                case 4:
                    if (toolDic.ContainsKey(647))
                    {
                        MedalCount = toolDic[647].ToolAmount;
                    }
                    else
                    {
                        MedalCount = 0;
                    }
                    break;
            }

            this.currentfinish.text = MedalCount.ToString();
            Debug.LogError("  " + MedalCount.ToString());
            // The bar is scaled against the last box's extent. Example: extent 20 and 5 medals
            // give 0.25, a width of 137.5.
            this.bar = (float)MedalCount / (float)(MedalAwardInfo[3].extent);
            if (bar > 1)
            {
                this.bar = 1;
            };
            this.front.transform.localScale = new Vector3(550 * bar, front.transform.localScale.y, 1);
            // Same rule as the completion tab: when the medal threshold is reached the tip shows
            // the threshold, otherwise the medals still missing.
            int count = MedalCount - AwardState.medal ;
            if (count >= 0)
            {//说明可以领取，可以领取数量为：AwardState.medal

                count = AwardState.medal;
                this.tipsText.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenCanGetAward", count.ToString(), string.Empty, string.Empty, string.Empty, string.Empty);
            }
            else if (count < 0)//说明还缺点，缺的点数
            {
                this.tipsText.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@dungeonAward008", (Math.Abs(count)).ToString(), string.Empty, string.Empty, string.Empty, string.Empty);
            }
        }

    }
    //设置宝箱状态
    private void SetBoxState(int count,int cangetaward)
    {
        Debug.LogError("GetCurrentbox().name::::" + GetCurrentbox().name);
        // This log reads MedalAwardInfo[1], and the branch tests below read medal extents even on
        // the completion tab, so the medal list must be filled before any call.
        Debug.LogError("MedalAwardInfo[1].extent:::"+MedalAwardInfo[1].extent);
        Debug.LogError("cangetaward:::" + cangetaward);
        // Zero means everything is claimed: boxes are disabled, greyed and stripped of icons, the
        // same as in begin.
        if (cangetaward==0)
        {
            for (int i = 0; i < Boxs.Length; i++)
            {
                Debug.Log("4个奖励都已领取");
                Boxs[i].GetComponent<BoxCollider>().enabled = false;
                Boxs[i].transform.FindChild("back").GetComponent<UISprite>().color = Color.gray;
            }

            for (int i = 0; i < root.transform.childCount; i++)
            {
                GameObject g = root.transform.GetChild(i).gameObject;
                GameObject.Destroy(g);
            }
        }
        else if (cangetaward == 100 || cangetaward == MedalAwardInfo[3].extent)
        {
            for (int i = 0; i < Boxs.Length; i++)
            {
                if (i < 3)
                {
                    Boxs[i].GetComponent<BoxCollider>().enabled = true;
                    Boxs[i].transform.FindChild("back").GetComponent<UISprite>().color = Color.gray;
                }
                else
                {
                    Debug.LogError("true");
                    Boxs[i].GetComponent<BoxCollider>().enabled = true;
                    Boxs[i].transform.FindChild("back").GetComponent<UISprite>().color = Color.gray;
                }
            }

            if (GetCurrentbox().name == "box3")
            {
                Debug.LogError("true");
                Boxs[3].transform.FindChild("back").GetComponent<UISprite>().color = Color.white;
            }
        }
        else if (cangetaward == 75 || cangetaward == MedalAwardInfo[2].extent)
        {
            for (int i = 0; i < Boxs.Length; i++)
            {
                if (i < 2)
                {
                    Boxs[i].GetComponent<BoxCollider>().enabled = true;
                    Boxs[i].transform.FindChild("back").GetComponent<UISprite>().color = Color.gray;
                }

                if (i== 2)
                {
                    Boxs[i].GetComponent<BoxCollider>().enabled = true;
                    Boxs[i].transform.FindChild("back").GetComponent<UISprite>().color = Color.gray;

                }

                if (i == 3)
                {
                    Boxs[i].GetComponent<BoxCollider>().enabled = true;
                    Boxs[i].transform.FindChild("back").GetComponent<UISprite>().color = Color.gray;
                }
            }

            if (GetCurrentbox().name == "box2")
            {
                Debug.LogError("true");
                Boxs[2].transform.FindChild("back").GetComponent<UISprite>().color = Color.white;
            }
        }
        else if (cangetaward == 45 || cangetaward == MedalAwardInfo[1].extent)
        {
            Debug.LogError("点击第二个");
            for (int i = 0; i < Boxs.Length; i++)
            {
                if (i < 1)
                {
                    Boxs[i].GetComponent<BoxCollider>().enabled = true;
                    Boxs[i].transform.FindChild("back").GetComponent<UISprite>().color = Color.gray;
                }

                if (i == 1)
                {
                    Boxs[i].GetComponent<BoxCollider>().enabled = true;
                    Boxs[i].transform.FindChild("back").GetComponent<UISprite>().color = Color.gray;

                }


                if (i== 2||i == 3)
                {
                    Boxs[i].GetComponent<BoxCollider>().enabled = true;
                    Boxs[i].transform.FindChild("back").GetComponent<UISprite>().color = Color.gray;
                }
            }

            if (GetCurrentbox().name == "box1")
            {
                Debug.LogError("true");
                Boxs[1].transform.FindChild("back").GetComponent<UISprite>().color = Color.white;
            }
        }
        else if (cangetaward == 15 || cangetaward == MedalAwardInfo[0].extent)
        {
            for (int i = 0; i < Boxs.Length; i++)
            {
                if (i == 0)
                {
                    Boxs[i].GetComponent<BoxCollider>().enabled = true;
                    Boxs[i].transform.FindChild("back").GetComponent<UISprite>().color = Color.gray;

                }
                else
                {
                    Boxs[i].GetComponent<BoxCollider>().enabled = true;
                    Boxs[i].transform.FindChild("back").GetComponent<UISprite>().color = Color.gray;
                }
            }

            if (GetCurrentbox().name == "box0")
            {
                Boxs[0].transform.FindChild("back").GetComponent<UISprite>().color = Color.white;
            }

        }
    }
    //设置领取按钮状态
    private void GetAwardButtonState(int count)
    {
        if (AwardFinish.isChecked)
        {
            if(AwardState.integral==15&&GetCurrentbox().name == "box0" && count >= AwardState.integral|| AwardState.integral == 45 && GetCurrentbox().name == "box1" && count >= AwardState.integral || AwardState.integral == 75 && GetCurrentbox().name == "box2" && count >= AwardState.integral || AwardState.integral == 100 && GetCurrentbox().name == "box3" && count >= AwardState.integral)
            {
                GetAwardButton.GetComponent<BoxCollider>().enabled = true;
                GetAwardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "SureBtn";
                GetAwardButton.GetComponentInChildren<UISlicedSprite>().color = Color.white;
            }
            else
            {
                GetAwardButton.GetComponent<BoxCollider>().enabled = false;
                GetAwardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "GrayButton";
            }
        }
        else if (AwardMedal.isChecked)
        {
            if (AwardState.medal == MedalAwardInfo[0].extent && GetCurrentbox().name == "box0" && count >= AwardState.medal||(AwardState.medal==MedalAwardInfo[1].extent&&GetCurrentbox().name=="box1"&&count>=AwardState.medal)|| (AwardState.medal == MedalAwardInfo[2].extent && GetCurrentbox().name == "box2" && count >= AwardState.medal) ||(AwardState.medal==MedalAwardInfo[3].extent&&GetCurrentbox().name=="box3"&&count>=AwardState.medal))
            {
                GetAwardButton.GetComponent<BoxCollider>().enabled = true;
                GetAwardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "SureBtn";
                GetAwardButton.GetComponentInChildren<UISlicedSprite>().color = Color.white;

            }
            else
            {
                GetAwardButton.GetComponent<BoxCollider>().enabled = false;
                GetAwardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "GrayButton";
            }
        }

    }

    /// <summary>
    /// Box clicks follow a fixed order. WhichAward changes the selection and rebuilds the icons,
    /// SetBoxState greys everything, and the clicked box is then whitened regardless, so it stays
    /// highlighted even when it is not claimable.
    /// </summary>
    public override void buttonEventBase(string gameObjName)
    {

        base.buttonEventBase(gameObjName);

        Debug.Log(gameObjName);
        switch (gameObjName)
        {
            case "box0":
                WhichAward(0, gameObjName);
                if (AwardFinish.isChecked)
                {
                    SetBoxState(Progressbarvalue, AwardState.integral);
                }
                else
                {
                    SetBoxState(MedalCount, AwardState.medal);
                }

                CheckAwardButtonState();
                Boxs[0].transform.FindChild("back").GetComponent<UISprite>().color = Color.white;

                // Setting repositionNow asks the UIGrid to lay out the new icons.
                for (int i = 0; i < 2; i++)
                {
                    root.GetComponent<UIGrid>().repositionNow = true;
                }
                break;
            case "box1":
                WhichAward(1, gameObjName);
                if (AwardFinish.isChecked)
                {
                    SetBoxState(Progressbarvalue, AwardState.integral);
                }
                else
                {
                    SetBoxState(MedalCount, AwardState.medal);
                }
                CheckAwardButtonState();
                Boxs[1].transform.FindChild("back").GetComponent<UISprite>().color = Color.white;
                for (int i = 0; i < 2; i++)
                {
                   root.GetComponent<UIGrid>().repositionNow = true;
                }
                break;
            case "box2":
                WhichAward(2, gameObjName);
                if (AwardFinish.isChecked)
                {
                    SetBoxState(Progressbarvalue, AwardState.integral);
                }
                else
                {
                    SetBoxState(MedalCount, AwardState.medal);
                }
                CheckAwardButtonState();
                Boxs[2].transform.FindChild("back").GetComponent<UISprite>().color = Color.white;
                for (int i = 0; i < 2; i++)
                {
                    root.GetComponent<UIGrid>().repositionNow = true;
                }
                break;
            case "box3":
                WhichAward(3, gameObjName);
                if (AwardFinish.isChecked)
                {
                    SetBoxState(Progressbarvalue, AwardState.integral);
                }
                else
                {
                    SetBoxState(MedalCount, AwardState.medal);
                }
                CheckAwardButtonState();
                Boxs[3].transform.FindChild("back").GetComponent<UISprite>().color = Color.white;
                for (int i = 0; i < 2; i++)
                {
                    root.GetComponent<UIGrid>().repositionNow = true;
                }
                break;
            // Switching to the completion tab rebuilds everything through InitAllData. The button
            // is greyed first so InitGetAwardButton can re-enable it only when the conditions
            // hold.
            case "AwardFinish":
                // Rebuilds the texts and lists before the completion-only locking, which tests
                // integral, as begin does.
                InitAllData();
                if (AwardState.integral == 0)
                {
                    for (int i = 0; i < Boxs.Length; i++)
                    {
                        Debug.Log("4个奖励都已领取");
                        Boxs[i].GetComponent<BoxCollider>().enabled = false;
                        Boxs[i].transform.FindChild("back").gameObject.GetComponent<UISprite>().color = Color.gray;
                    }

                    for (int i = 0; i < root.transform.childCount; i++)
                    {
                        GameObject g = root.transform.GetChild(i).gameObject;
                        GameObject.Destroy(g);
                    }
                }
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                InitProgressbar();
                GetAwardButton.GetComponent<BoxCollider>().enabled = false;
                GetAwardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "GrayButton";
                GetAwardButton.GetComponentInChildren<UISlicedSprite>().color = Color.white;

                InitGetAwardButton();
                SetBoxState(Progressbarvalue, AwardState.integral);
                CheckAwardButtonState();
                break;
            // The medal tab rebuilds its icons from MedalAwardInfo for the selected box. Index -1,
            // when the selected box is not in Boxs, is not handled.
            case "AwardMedal":
                // Unlike the completion tab, this path doesn't call InitAllData, so the medal list
                // stays as it was built earlier; the item icons are rebuilt for the current box.
                InitAwardButton(Array.IndexOf(Boxs, GetCurrentbox()), MedalAwardInfo);
                if (AwardState.medal == 0)
                {
                    for (int i = 0; i < Boxs.Length; i++)
                    {
                        Debug.Log("4个奖励都已领取");
                        Boxs[i].GetComponent<BoxCollider>().enabled = false;
                        Boxs[i].transform.FindChild("back").GetComponent<UISprite>().color = Color.gray;
                    }

                    for (int i = 0; i < root.transform.childCount; i++)
                    {
                        GameObject g = root.transform.GetChild(i).gameObject;
                        GameObject.Destroy(g);
                    }
                }
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                // Must run before CheckAwardButtonState, since it refreshes MedalCount, which that
                // check compares.
                InitProgressbar();
                GetAwardButton.GetComponent<BoxCollider>().enabled = false;
                GetAwardButton.GetComponentInChildren<UISlicedSprite>().spriteName = "GrayButton";
                GetAwardButton.GetComponentInChildren<UISlicedSprite>().color = Color.white;
                SetBoxState(MedalCount, AwardState.medal);
                CheckAwardButtonState();
                break;

            case "ButtonAward":
                ClickButtonAwardHandle();
                break;

            case "closed":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                // Flags the window to be destroyed rather than kept hidden, then hides it.
                DestroyWhenClose = true;
                hideWindow();
                break;
        }
    }

    /// <summary>
    /// The type passed on is 1 for completion and 2 for medals; it is sent to SendGetAward when the
    /// claim is confirmed.
    /// </summary>
    private void ClickButtonAwardHandle()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        if (AwardFinish.isChecked)
        {
            ClaimBoxAward(FinishAwardInfo, 1);
        }
        else if (AwardMedal.isChecked)
        {
            ClaimBoxAward(MedalAwardInfo, 2);
        }
    }

    /// <summary>
    /// Picks the reward by the selected box's name and shows its tools in a RewardWindow. Nothing
    /// is sent or added until that window's OK event fires. Any name other than box0 to box3 opens
    /// nothing.
    /// </summary>
    private void ClaimBoxAward(List<FinishAward> AwardInfo, int type)
    {
        Debug.LogError("GetsenceID:::" + GameManager.GetInstance().FuBenManager.GetsenceID());
        switch (GetCurrentbox().name)
        {
            case "box0":

                GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow").InitRewadWindow(AwardInfo[0].tools, null, true);
                // The lambda captures type and AwardInfo, but the scene id is read only when OK is
                // clicked.
                GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow").OnClickOkEvent = () =>
                {
                    GameManager.GetInstance().FuBenManager.SendGetAward(type,GameManager.GetInstance().FuBenManager.GetsenceID());
                    // The tools are also added locally, so the warehouse shows them without
                    // waiting for another update.
                    AddToolsToWareHouse(AwardInfo, 0);
                };
                break;
            case "box1":
                GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow").InitRewadWindow(AwardInfo[1].tools, null, true);
                GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow").OnClickOkEvent = () =>
                {
                    GameManager.GetInstance().FuBenManager.SendGetAward(type,GameManager.GetInstance().FuBenManager.GetsenceID());
                    AddToolsToWareHouse(AwardInfo, 1);
                };
                break;
            case "box2":
                GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow").InitRewadWindow(AwardInfo[2].tools, null, true);
                GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow").OnClickOkEvent = () =>
                {

                    GameManager.GetInstance().FuBenManager.SendGetAward(type,GameManager.GetInstance().FuBenManager.GetsenceID());
                    AddToolsToWareHouse(AwardInfo, 2);
                };
                break;
            case "box3":
                GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow").InitRewadWindow(AwardInfo[3].tools, null, true);
                GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow").OnClickOkEvent = () =>
                {
                    GameManager.GetInstance().FuBenManager.SendGetAward(type,GameManager.GetInstance().FuBenManager.GetsenceID());
                    AddToolsToWareHouse(AwardInfo, 3);
                };
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Adds each tool of the chosen reward with its amount; a reward with no tools adds nothing.
    /// </summary>
    private void AddToolsToWareHouse(List<FinishAward> AwardInfo, int index)
    {
        for (int i = 0; i < AwardInfo[index].tools.Count; i++)
        {
            GameManager.GetInstance().WareHouseManager.AddTool(AwardInfo[index].tools[i].id, AwardInfo[index].tools[i].amount);
        }
    }
    /// <summary>
    /// Chooses the count for the checked tab: the score or the medal total. With neither tab
    /// checked the button is left as it is.
    /// </summary>
    private void CheckAwardButtonState()
    {
        if (AwardFinish.isChecked)
        {
            GetAwardButtonState(Progressbarvalue);
        }
        else if (AwardMedal.isChecked)
        {
            GetAwardButtonState(MedalCount);
        }
    }

    /// <summary>
    /// Acts only when a different box is clicked. The old box is greyed before SetCurrentbox, since
    /// GetCurrentbox still returns it at that point, and the icons are rebuilt from the checked
    /// tab's list.
    /// </summary>
    private void WhichAward(int i,string name)
    {
        if (AwardFinish.isChecked)
        {            
            if (name != GetCurrentbox().name)
            {
                GameObject.Find(name).transform.FindChild("back").GetComponent<UISprite>().color = Color.white;
                GetCurrentbox().transform.FindChild("back").GetComponent<UISprite>().color = Color.gray;
                InitAwardButton(i, FinishAwardInfo);
                SetCurrentbox(name);
            }
        }
        else if (AwardMedal.isChecked)
        {
            if (name != GetCurrentbox().name)
            {
                GameObject.Find(name).transform.FindChild("back").GetComponent<UISprite>().color = Color.white;
                GetCurrentbox().transform.FindChild("back").GetComponent<UISprite>().color = Color.gray;
                InitAwardButton(i, MedalAwardInfo);
                SetCurrentbox(name);
            }
        }
    }
    //物品图标初始化
    private void InitAwardButton(int index,List<FinishAward> AwardInfo)
    {
        for (int i = root.transform.childCount - 1; i >= 0; i--)
        {
            GameObject g = root.transform.GetChild(i).gameObject;
            // Destroy only takes effect at the end of the frame; detaching first drops childCount
            // at once, so the grid lays out only the new icons.
            g.transform.parent = null;
            GameObject.Destroy(g);
        }
        for (int i = root.transform.childCount - 1; i >= 0; i--)
        {
            GameObject g = root.transform.GetChild(i).gameObject;
            g.transform.parent = null;
            GameObject.Destroy(g);
        }
            for (int i = 0; i < AwardInfo[index].tools.Count; i++)
            {
                // Each icon is a copy of the Button template under root, named by its position so
                // the grid sorts it.
                GameObject nb = NGUITools.AddChild(root, Button);
                nb.name = i.ToString();
                UITexture tex = nb.transform.FindChild("ico").GetComponent<UITexture>();
                tex.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(AwardInfo[index].tools[i].id); ;
                // Example: an amount of 3 shows as "X3".
                nb.transform.FindChild("num").GetComponent<UILabel>().text = "X" + AwardInfo[index].tools[i].amount;
                nb.transform.FindChild("name").GetComponent<UILabel>().text = GameManager.GetInstance().ToolManager.GetToolInfoByID(AwardInfo[index].tools[i].id).ToolName;
            }

        // Flags the grid to lay out the new icons.
        root.GetComponent<UIGrid>().repositionNow = true;
    }
}
