/*
 * Shows a paged plant fighting-power ranking and a detail panel for one chosen entry.
 * InitPlantRankWindow makes one row per received entry and wires the scroll bar so that holding it
 * at either end turns a page of 30. Pages not yet held are fetched from the server and appended to
 * the shared list, and UpdateRankData refills the reused rows. Clicking a row calls
 * InitOnePlantInfo, which fills the labels, passes talents to the talent button, swaps the model
 * in InitOrgDetail and sets the soul and talent effects in ShowSoulBall. The flags isUpdating,
 * isRequesting and isAllowUpdate, with a two-second cooldown in Update, stop page turns from
 * repeating.
 */
using System;
using UnityEngine;
public class PlantRankWindow: NGUI_windowBase
{

   
    private PlantRankWindowControl plantRankWindowControl;
    public UILabel PlantLevelLabel;
    public UILabel PlayNameLabel;
    public UILabel TimeLabel;
    public UILabel[] Skills;
    public UISprite SpriteQuality;
    public UILabel RankLabel;
    public Transform Talent;            //外功熟练攻速攻击
    public GameObject TalentIconSprite;
    public PlantRankTalentTips TalentLabel;
    public PlantRankSoulTips SoulLabel;
    /// <summary>
    /// Clamped soul level whose effects are on screen. ShowSoulBall rebuilds the effects only when
    /// a new level differs from it.
    /// </summary>
    public int currentSoulBallLv = 0;

    public UIScrollBar ScrollBar;

    public ArtBigNumController fightnumLabel;


    /// <summary>
    /// Soul-ball effect, parented under Talent. It is destroyed and recreated whenever the shown
    /// soul level changes.
    /// </summary>
    private GameObject soulBall;               //生命 攻击 防御
    private GameObject talentEffect;           //外功熟练攻速攻击
    public GameObject lastObj;

    int rank;

   

    /// <summary>
    /// 角色等级排名
    /// </summary>
	public GameObject PlayerRankInfoRoot;

    public PlantSoulButton plantSoulButton;
    public PlantTalentButton plantTalentButton;


    #region 角色排名相关
    /// <summary>
    /// Shared list of ranking entries. Later pages are appended to orgs, so a row's index is its
    /// position in this whole list.
    /// </summary>
    private OrganismRankNetData plantrankData;
    
    /// <summary>
    /// 1-based page number. Each page covers 30 entries, and the scroll handler caps the number at
    /// 5.
    /// </summary>
    private int currentRankInterval=1;
    private int currrentIndex;
    public GameObject RankTemplate;
    /// <summary>
    /// Cleared when a page turn starts and set again by Update when delayTime runs out, so forward
    /// turns are at least about two seconds apart.
    /// </summary>
    private bool isAllowUpdate= true;
    /// <summary>
    /// Time held at a scroll end, summed from Time.deltaTime on each scroll-bar change. A page turn
    /// needs more than 0.5 s.
    /// </summary>
    float scrollTime = 0;
    bool isRequesting= false;
    /// <summary>
    /// True from a page turn until the next drag ends, so one drag turns at most one page.
    /// </summary>
    bool isUpdating = false;
    bool isScrolling =false;
    float delayTime = 2;
    /// <summary>
    /// Marks that no further entries exist, either because fewer than 30 came in first or because a
    /// page ran past the list end.
    /// </summary>
    bool isendPlantRank = false;
    #endregion

    /// <summary>
    /// 排名界面初始化
    /// </summary>
    /// <param name="rankData"></param>
    public void InitPlantRankWindow(OrganismRankNetData plantrankData)
    {
        this.plantrankData = plantrankData;


        currrentIndex = plantrankData.orgs.Count-1;
        // With fewer than 30 entries the last index is below 29, so the first page is also the
        // last.
        if(currrentIndex<29)
        {
            isendPlantRank = true;
        }

        // UpdateRankData later reuses these rows by child index 0 to 29 instead of making new
        // ones.
        for (int i = 0; i < plantrankData.orgs.Count; i++)
        {
            GameObject plaInfo = Instantiate(RankTemplate) as GameObject;
            plaInfo.layer = PlayerRankInfoRoot.layer;
            plaInfo.SetActive(true);
            plaInfo.transform.parent = PlayerRankInfoRoot.transform;
            plaInfo.transform.localPosition = Vector3.forward * -1f;
            // Rows report clicks through fatherWindow, which PlayerInfoRank casts back to
            // PlantRankWindow.
            plaInfo.GetComponent<NGUI_buttonBase>().fatherWindow = this;
            plaInfo.transform.localScale = Vector3.one;
            plaInfo.name = "PlaInfo" + i;
            PlayerInfoRank playerinforank = plaInfo.GetComponent<PlayerInfoRank>();
            playerinforank.InitPlayerInfoButton(plantrankData.orgs[i], i);

        }


        // The detail panel starts on the first entry. An empty list leaves it unfilled.
        if (plantrankData.orgs.Count > 0)
        {
            InitOnePlantInfo(0);
        }

      
        TimeLabel.gameObject.SetActive(true);

        //特殊处理
        PlayerRankInfoRoot.GetComponent<UIGrid>().repositionNow = true;

		// Ending a drag on the panel or on the bar resets the hold timer and isUpdating, so
		// another turn needs a fresh hold at an end.
		PlayerRankInfoRoot.transform.parent.GetComponent<UIDraggablePanel>()
            .onDragFinished += (() => { scrollTime = 0; isUpdating = false; });


        ScrollBar.onDragFinished += (() =>
            { scrollTime = 0; isUpdating = false; }
        );

		//拖动到最顶端
		ScrollBar.onChange = delegate (UIScrollBar bar)
		{
			// Turns forward. It is blocked while a page loads, after this drag has already turned
			// a page, or during the cooldown.
			if (bar.scrollValue > 0.98f && !isRequesting && !isUpdating && isAllowUpdate)
			{
				scrollTime += Time.deltaTime;
				if(scrollTime>0.5f)
				{
					isAllowUpdate = false;
					isUpdating = true;
					scrollTime = 0;

					// Stops when the list is known to end within the current page. For 45 entries
					// on page 2, 2 * 30 = 60 >= 45, so nothing happens.
					if(isendPlantRank && currentRankInterval * 30 >= plantrankData.orgs.Count)
					{
						return;
					}
					// Moving from page 5 to page 6 is clamped back to 5, and the turn is dropped.
					currentRankInterval++;
					if (currentRankInterval > 5)
					{
						currentRankInterval = 5;
						return;
					}
					isScrolling = true;
					isRequesting = true;
					//预测下一页越界  
					if ( (currentRankInterval - 1) * 30 >= plantrankData.orgs.Count)
					{

						// The new page starts at (page - 1) * 30. With 60 entries held and page 3,
						// 60 >= 60, so page 3 is requested and its entries are appended before the
						// rows are refilled.
						GameManager.GetInstance().OrganismManager.GetOrgFightRank(currentRankInterval, (obj) =>
						{
							var item = obj as OrganismRankNetData;
							if (item != null && item.orgs != null)
							{
								foreach (var t in item.orgs)
								{

									plantrankData.orgs.Add(t);
								}

							}
							UpdateRankData();
							// Puts the bar back near the start so the new page is seen from its
							// first row.
							ScrollBar.scrollValue = 0.01f;
							isRequesting = false;
						}, null);

					}
					else
					{
						// The page is already in the list, so the rows are refilled without a
						// request.
						UpdateRankData();
						isRequesting = false;
					}
				}
				
			}
			//拖到最底端
			else if (bar.scrollValue < 0.02f &&  !isUpdating)
			{
			  // Turns back one page after the same 0.5 s hold, without the cooldown check used
			  // when going forward.
			  scrollTime += Time.deltaTime;
				if(scrollTime>0.5f)
				{
					isUpdating = true;
					scrollTime = 0;
					if(currentRankInterval == 1)
						return;
					isScrolling = true;
					isAllowUpdate = false;

					currentRankInterval--;
					if (currentRankInterval < 1)
						currentRankInterval = 1;
					
				
					// Places the bar near the opposite end so the earlier page is seen from its
					// bottom.
					ScrollBar.scrollValue = 0.99f;
				   UpdateRankData();
				}
			 		   
			}

		};
    }

    /// <summary>
    /// 休息一段时间允许重新拉取
    /// </summary>
    protected override void Update()
    {
        base.Update();
        // Counts down two seconds after each turn, then allows forward paging again and resets the
        // timer.
        if(isScrolling)
        {
            delayTime -= Time.deltaTime;
            if(delayTime <= 0)
            {
                isScrolling = false;
                delayTime = 2;
                isAllowUpdate = true;
            }
        }
    }

    private void UpdateRankData()
    {

        // Fills the 30 reused rows from the page start. On page 3 with 75 entries, rows 0 to 14
        // show entries 60 to 74 and rows 15 to 29 are hidden.
        currrentIndex = (currentRankInterval - 1) * 30;
        for (int i = 0; i < 30; i++)
        {
            Transform row = PlayerRankInfoRoot.transform.GetChild(i);
            row.gameObject.SetActive(true);
            PlayerInfoRank playerinforank = row.GetComponent<PlayerInfoRank>();
            if (currrentIndex >= plantrankData.orgs.Count || currrentIndex <0)
            {
                row.gameObject.SetActive(false);
                isendPlantRank = true;
            }
            else
            {
                // Passes the absolute list index, so a click on this row opens the matching entry.
                playerinforank.InitPlayerInfoButton(plantrankData.orgs[currrentIndex], currrentIndex);
                currrentIndex++;
            }

        }

    }


    /// <summary>
    /// 显示指定排名植物的信息
    /// </summary>
    /// <param name="index"></param>
    public void InitOnePlantInfo(int index)
    {
        RankOrgansimData OrgRank = plantrankData.orgs[index];
        // The talents are only stored here. The talent button hands them to its tips window when
        // pressed.
        plantTalentButton.SetPlantTalentInfo(OrgRank.tals);


        RankLabel.text = OrgRank.rank.ToString();
        fightnumLabel.ShowBigNumber(OrgRank.fighting.ToString());
        PlantLevelLabel.text = "lv."+OrgRank.grade.ToString();
        PlayNameLabel.text = OrgRank.nickname.ToString();

		if (OrgRank != null)
		{
			SpriteQuality.spriteName = "quality_" + OrgRank.quality_id.ToString ();
		}

		int j = 0;
		int i = 0;
		// Skill labels are filled in order. A label with no skill, either past the end of the
		// entry's list or with an id the manager does not resolve, is hidden.
		while(j<Skills.Length)
		{ 
			SkillInfo skill = null;
            

			if (OrgRank.skills !=null && i < OrgRank.skills.Count) {
				skill = GameManager.GetInstance ().OrganismManager.GetOrganismSkillById (OrgRank.skills[i].id);
			}
			if (skill != null)
			{
				Skills[j].gameObject.SetActive(true);
				Skills[j].text = "lv."+ skill.grade + " " + skill.name;
			}
			else
			{
				Skills[j].gameObject.SetActive(false);
			}
			i++;
			j++;
		}

		//显示植物详细
		InitOrgDetail(plantrankData.orgs[index]);
    }



	/// <summary>
	/// 初始化基因  技能 灵魂 天赋
	/// </summary>
	public void InitOrgDetail(RankOrgansimData rankdata)
	{
		// Clears the previous model and its effects from lastObj before the new one is added.
		for (int i = 0; i < lastObj.transform.childCount; i++)
		{
            GameObject oldOrgObj = lastObj.transform.GetChild(i).gameObject;
            Destroy(oldOrgObj);
        }

        //基因
        GameObject orgObj = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgPid(rankdata.prototype_id, true);
        orgObj.GetComponent<PVZ_organisms_ctrl>().isIco = true;
  
        // A temporary organism built from the same prototype id supplies the quality effect for
        // the model.
        OrganismsInfo org = GameManager.GetInstance().OrganismManager.CreateTempOrganism(rankdata.prototype_id);
        GameManager.GetInstance().BattleManager.CreateQualityEffect(orgObj, org);

        orgObj.transform.parent = lastObj.transform;
        orgObj.transform.localPosition = new Vector3(0, -115, -10);
        orgObj.transform.localScale = new Vector3(1.100f,1.100f,1.100f);


       //灵魂
        ShowSoulBall(rankdata.soul);

	}

    /// <summary>
    /// 暂时写死了植物灵魂
    /// </summary>
    /// <param name="soulLv"></param>
    public void ShowSoulBall(int soulLv)
    {

        // The tips button gets the level before clamping. A soul of 12 reads 12 in its tips, while
        // the effects use level 10.
        plantSoulButton.GradeSoul = soulLv;
        try
        {
            if (soulLv > 10)
            {
                soulLv = 10;
            }
        }
        catch (System.Exception ex)
        {
			pvz_monobase.print(ex.Message);
        }

        // Level 0 removes the soul ball. Below, it also hides Talent and removes the talent
        // effect.
        if (soulLv == 0)              // 0级不显示特效
        {
            Destroy(soulBall);
        }
        else if (soulLv != currentSoulBallLv)
        {
            Destroy(soulBall);
            string path = "PVZ/Effect/Tianfu_effect/Effect_LingHunQiu/Effect_LingHunQiu_";
            // The prefab path ends in the clamped level, so levels above 10 share the level-10
            // effect.
            soulBall = GameManager.GetInstance().NGUIManager.CreateEffect(path + soulLv);

            // Parented under Talent, so hiding Talent also hides the soul ball.
            soulBall.transform.parent = Talent;
            soulBall.transform.localPosition = new Vector3(66, 25, -60);
            soulBall.transform.localScale = Vector3.one;
        }

        //天赋
        if (soulLv == 0)
        {
            Talent.gameObject.SetActive(false);
            Destroy(talentEffect);
        }
        else if (soulLv != 0 && !TalentIconSprite.activeSelf)
        {
            Talent.gameObject.SetActive(true);
        }


        // The talent effect is rebuilt only when the level changed. Repeating the same level keeps
        // both effects.
        if (soulLv != 0 && soulLv != currentSoulBallLv)
        {
            Destroy(talentEffect);
            Talent.gameObject.SetActive(true);
            string path = "PVZ/Effect/Tianfu_effect/Effect_TianFuQiu/Effect_TianFuQiu_";

            talentEffect = GameManager.GetInstance().NGUIManager.CreateEffect(path + soulLv);

            talentEffect.transform.parent = Talent;
            talentEffect.transform.localScale = 1 * Vector3.one * 0.8f;
            talentEffect.transform.localPosition = new Vector3(-80, 28, -60);
        }

        //更新当前数据
        currentSoulBallLv = soulLv;
    }

    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        switch (button.name)
        {
            // Reopens the main window through the control before hiding this one.
            case "ReturnButton":
                 GameManager.GetInstance().AudioManager.AddSound("button_normal");
             

                PlantRankWindowControl control =GameManager.GetInstance().UIControlManager.GetControl<PlantRankWindowControl>() as PlantRankWindowControl;
                control.OpenMainWindow();
                this.HideWindow(true);
                break;

            default:
                break;
        }
    }

}
