/*
 * Fills one row of the tool-access list from a ToolGetWaysInfo. The row's head sprite is picked
 * from FunctionModelId, and the chapter and name labels are filled. When the player's level is
 * below WayLimitGrade, the row shows a level-limit text and clears IsCanClick, so ToolAccessWindow
 * refuses the click.
 */
using UnityEngine;

public class AccessBarInit : pvz_monobase
{
    public UISlicedSprite headP;

    public UILabel chapter;

    public UILabel name;

    public UILabel gradeLimit;

    public GameObject line;

    /// <summary>
    /// Starts true and Init only ever clears it, so a row stays clickable unless the level check
    /// fails.
    /// </summary>
    public bool IsCanClick = true;
    public void Init(ToolGetWaysInfo accessInfo)
    {
        if (accessInfo.FunctionModelId ==1)
        {
            headP.spriteName = "hunt";
           
        }
        else
        {
            headP.spriteName = "fuben";
        }
        chapter.text = accessInfo.FunctionModelName;
        name.text = accessInfo.ChapterChildName;
        if (GameManager.GetInstance().PlayerManager.playerInfo.level < accessInfo.WayLimitGrade)//等级不足
        {
            
                gradeLimit.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@NewWarehouse09", accessInfo.WayLimitGrade.ToString());
           
            IsCanClick = false;
        }
        else
        {
            if (gradeLimit.gameObject.activeInHierarchy)
            {
                gradeLimit.gameObject.SetActive(false);
            }
        }
        
    }
}
