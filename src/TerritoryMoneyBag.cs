/*
 * Shows a clickable money bag on a territory and collects its reward when clicked. ShowMoneyBag
 * stores the territory player id, scales the bag into view and starts the shine animation if
 * nothing is playing. A click sends that id through TerritoryControl, and the reply's money and
 * honor are added to the local player info and shown as floating labels. ShowIncome starts the
 * income animation and sets animState, which Update polls so the bag is hidden once most of that
 * clip has played. ShowMoneyBag must run before a click, or the request carries the default id of
 * 0.
 */
using UnityEngine;

public class TerritoryMoneyBag : NGUI_buttonBase 
{
    public enum AnimState
    {
        playShineAnim,
        PlayGetIncomeAnim,
    }

    public SmoothMoves.BoneAnimation animObj;
    public string getIncomeAnim;
    public string shineAnim;
    private int territoryPlayerId;
    public AnimState animState;
    public override void DoClickEvent()
    {
        TerritoryControl tmpControl = GameManager.GetInstance().UIControlManager.GetControl<TerritoryControl>() as TerritoryControl;

        // The callback's object is cast to NetRequestNode. "money" and "honor" are each optional
        // and may arrive as a string or a number; any other JSON type leaves the amount at 0.
        tmpControl.RequestGetRewardFromTerritory(territoryPlayerId, (obj) =>
            {

                NetRequestNode retNode = obj as NetRequestNode;
                if (retNode.JsonData.ContainsKey("money"))
                {
                    int num = 0;

                    // For example, "money":"150" is converted to 150, and a numeric 150 is cast to
                    // 150.
                    if (retNode.JsonData["money"].Type == JSONValueType.String)
                    {
                        num = UnityUtilty.ConvertData<int>(retNode.JsonData["money"].Str);
                    }
                    else if (retNode.JsonData["money"].Type == JSONValueType.Number)
                    {
                        num = (int)retNode.JsonData["money"].Number;
                    }
                    // The reply amount goes straight into the local player info, with no separate
                    // refresh.
                    GameManager.GetInstance().PlayerManager.playerInfo.gold_count += num;
                    ShowIncome(num, 80, 1.7f,"Gold");
                }

                // When both keys are present, ShowIncome runs twice: the income animation
                // restarts, and both labels appear at the same offset.
                if (retNode.JsonData.ContainsKey("honor"))
                {
                    int num = 0;
                    if (retNode.JsonData["honor"].Type == JSONValueType.String)
                    {
                        num = UnityUtilty.ConvertData<int>(retNode.JsonData["honor"].Str);
                    }
                    else if (retNode.JsonData["honor"].Type == JSONValueType.Number)
                    {
                        num = (int)retNode.JsonData["honor"].Number;
                    }
                    GameManager.GetInstance().PlayerManager.playerInfo.honour += num;
                    ShowIncome(num, 80, 1.7f, "Honor1");
                }
            });
    }



    /// <summary>
    /// Spawns a number label and an icon window, parents both to this bag at scale .45, and offsets
    /// them vertically by tmpPositionY_offset.
    /// </summary>
    void ShowIncome(int num, int tmpPositionY_offset, float duration,string icoSpriteName)
    {
        animObj.Play(getIncomeAnim);
        animState = AnimState.PlayGetIncomeAnim;

        GameObject numObject = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("hitNumLabel");
        PVZ_hitTextCtrl numCtrl = numObject.GetComponent<PVZ_hitTextCtrl>();
        numCtrl.duration = duration;


        GameObject iconObject = GameManager.GetInstance().NGUIManager.CreateNGUIWindow("hitTerritoryGoldOrHonor");
        PVZ_hitTextCtrl iconCtrl = iconObject.GetComponent<PVZ_hitTextCtrl>();
        iconCtrl.duration = duration;
        iconCtrl.ico.spriteName = icoSpriteName;
       


        string sign = string.Empty;
        // Only positive amounts get a plus sign. For example, 25 shows "+25", a negative amount
        // gets its minus from ToString, and 0 shows "0".
        if (num > 0)
        {
            sign = "+";
        }

        numCtrl.ShowNum(sign + num.ToString(), 1);


        numObject.transform.parent = transform;
        numCtrl.label.pivot = UIWidget.Pivot.Left;//金币因为带图标这里是left
        numObject.transform.localPosition = new Vector3(0, tmpPositionY_offset, -10);
        numObject.transform.localScale = new Vector3(.45f, .45f, 1);


        iconObject.transform.parent = transform;
        // The icon sits 6 units left of the text.
        iconObject.transform.localPosition = new Vector3(-6, tmpPositionY_offset, -10);
        iconObject.transform.localScale = new Vector3(.45f, .45f, 1);

    }

    void Update()
    {
        // The check runs only while an income animation is pending. Once the clip's time passes
        // 90% of its length, the bag is hidden and the state returns to playShineAnim, so this
        // fires once per income.
        if (animState == AnimState.PlayGetIncomeAnim)
        {
            if (animObj.animation[getIncomeAnim].time > 0.9f * animObj.animation.GetClip(getIncomeAnim).length)
            {
                HideMoneyBag();
                animState = AnimState.playShineAnim;
            }
        }
    }
    public void HideMoneyBag()
    {
        if (animObj.IsPlaying(getIncomeAnim))
        {
            animObj.Stop(getIncomeAnim);
        }

        // The bag is hidden with a zero scale rather than by deactivation, so Update keeps running
        // and ShowMoneyBag can bring it back by restoring the scale.
        transform.localScale = UnityUtilty.GetVector3Zero();
    }

    public void ShowMoneyBag(int territoryPlayerId)
    {
        Debug.LogError("ShowMoneyBag------------------------" + territoryPlayerId);

        this.territoryPlayerId = territoryPlayerId;

        // While the income animation is playing, only the id is updated, and Update still hides
        // the bag when that animation ends.
        if (!animObj.IsPlaying(getIncomeAnim))
        {
            transform.localScale = new Vector3(.45f, .45f, 1);
            
            //没有播发领钱动画并且shine动画没有播发
            if (!animObj.isPlaying)
            {
                animObj.Play(shineAnim);
            }
        }
       
    }
}
