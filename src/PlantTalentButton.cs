/*
 * Shows the selected plant's talents in a tips panel while the talent button is held.
 * PlantRankWindow stores the talents through SetPlantTalentInfo. OnPress sets or clears pressed,
 * LateUpdate opens the panel once while pressed and none is open, and release destroys the panel
 * found by its name.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlantTalentButton : NGUI_buttonBase
{
    public List<string> talentId;
    List<RankOrgansimTalent> orgTanletInfo;

    /// <summary>
    /// 点击弹出详细信息
    /// </summary>
    GameObject plantRankTalentTips;

    bool isShowing = false;
    public bool pressed = false;

    public void SetPlantTalentInfo(List<RankOrgansimTalent> orgTanletInfo)
    {
        this.orgTanletInfo = orgTanletInfo;
    }

    public override void DoClickEvent()
    {
        base.DoClickEvent();
        if (isShowing)
        {
            isShowing = false;
        }
    }



    void OnPress(bool isPressed)
    {
        if (isPressed && pressed == false)
        {
            pressed = true;
        }
        else
        {
            pressed = false;
            GameObject plantRankTalentTips = GameObject.Find("PlantRankTalentTips");
            Destroy(plantRankTalentTips);
        }
    }

    void LateUpdate()
    {
        if (pressed == true && plantRankTalentTips == null)
        {
            Opentipps();
        }
    }
    void Opentipps()
    {
        isShowing = true;
        plantRankTalentTips = GameManager.GetInstance().NGUIManager.OpenWindow("PlantRankTalentTips");
        // Uses the talents from the last SetPlantTalentInfo call, which is the entry chosen most
        // recently.
        plantRankTalentTips.GetComponent<PlantRankTalentTips>().InitPlantRankTalentTips(orgTanletInfo);
    }
}
