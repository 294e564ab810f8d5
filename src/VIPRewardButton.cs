/*
 * Reward button that shows a tooltip for its tool while held. OnPress sets the pressed flag on a
 * press and clears it otherwise; LateUpdate then opens a tip when pressed and none is open,
 * parenting it above the button and passing toolid, and clearing the flag destroys the object
 * found by the name VIPRewardButtonTips.
 */
using UnityEngine;

public class VIPRewardButton : NGUI_buttonBase
{
    private GameObject openTips;
    public int toolid;
    public bool pressed;
    private bool isShowing;
    public void SetToolButtonId(int tid)
    {
        toolid = tid;
    }

    public override void DoClickEvent()
    {
        base.DoClickEvent();
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
        if(isShowing)
        {
            isShowing = false;
        }
    }

    void OnPress(bool isPressed)
    {
        if (isPressed && !pressed)
        {
            pressed = true;
        }
        else
        {
            pressed = false;
            GameObject tooltips = GameObject.Find("VIPRewardButtonTips");
            Destroy(tooltips);
        }
    }

    void LateUpdate()
    {
        // openTips stays set while the tip exists, so only one tip opens per press; once destroyed
        // it compares equal to null and the next press opens a new one.
        if (pressed && openTips == null)
        {
            OpenRewardButtonTips();
        }
    }

    void OpenRewardButtonTips()
    {
         isShowing = true;
        openTips = GameManager.GetInstance().NGUIManager.OpenWindow("VIPRewardButtonTips");
        openTips.transform.parent = gameObject.transform;
        openTips.transform.localPosition = new Vector3( 0, 56, -10);
        openTips.transform.localScale = Vector3.one;
        openTips.GetComponent<VIPRewardButtonTips>().InitRewardButtonTips(toolid);
    }

    void hideTips()
    {
        if(openTips != null)
        {
            Destroy(openTips);
        }
        
        isShowing = false;
    }
}
