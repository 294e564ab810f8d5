/*
 * Shows the soul tips panel while the soul button is held and removes it on release. OnPress sets
 * pressed. LateUpdate opens the panel once while pressed and no panel is held. Release destroys
 * the panel found by its name, so the next press opens a new one.
 */
using UnityEngine;

public class PlantSoulButton : NGUI_buttonBase
{

    public int GradeSoul;
    /// <summary>
    /// 点击弹出详细信息
    /// </summary>
    GameObject plantRankSoulTips;

    bool isShowing = false;

    public bool pressed = false;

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
        // A press-down while pressed is already set counts as a release.
        if (isPressed && pressed == false)
        {
            pressed = true;
        }
        else
        {
            pressed = false;
            GameObject  plantRankSoulTips = GameObject.Find("PlantRankSoulTips");

                Destroy(plantRankSoulTips);
         
           
        }
    }

    void LateUpdate()
    {
        if (pressed == true && plantRankSoulTips == null)
        {
            Opentipps();
        }
    }
    void Opentipps()
    {
        isShowing = true;
        plantRankSoulTips = GameManager.GetInstance().NGUIManager.OpenWindow("PlantRankSoulTips");
        // InitPanel receives the soul level before InitPlantRankSoulTips runs.
        plantRankSoulTips.GetComponent<PlantRankSoulTips>().InitPanel(GradeSoul);

        plantRankSoulTips.GetComponent<PlantRankSoulTips>().InitPlantRankSoulTips();
    }

}
