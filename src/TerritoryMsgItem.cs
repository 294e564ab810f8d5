/*
 * Fills one territory log entry from a message of the form "time|text", where the text holds a
 * "<id@name>" marker. The name is kept and coloured red with NGUI colour tags, while the id and
 * brackets are stripped. For the four localized attack messages, the revenge button jumps to that
 * player's territory and hides the parent window; other messages hide the button.
 */
using UnityEngine;

public class TerritoryMsgItem : pvz_monobase
{
    public UILabel TimeLabel;
    public UILabel MsgLabel;
    public UIButton RevengeButton;


    public void InitTerritoryMsgItem(NGUI_windowBase fatherwin, string mess)
    {
        int timeEndIndex = mess.IndexOf("|");

        // Without a "|" the item is left untouched and no button handler is set.
        if (timeEndIndex < 0)
        {
            return;
        }

        int targetStart = mess.IndexOf("<");
        int targetEnd = mess.IndexOf(">");

        TimeLabel.text = mess.Substring(0, timeEndIndex);
        MsgLabel.text = mess.Substring(timeEndIndex + 1);
        MsgLabel.text = MsgLabel.text.Trim();

        // Assumes both "<" and ">" exist and the marker holds an "@"; otherwise Substring or
        // idAndName[1] will throw.
        string target = mess.Substring(targetStart + 1, targetEnd - targetStart - 1);
       
        string[] idAndName = target.Split('@');

        Debug.LogError("strs[1]::" + idAndName[1]);
        // For example, "12:00|<42@Bob> robbed you" gives time "12:00" and then "[ff0000]Bob[-]
        // robbed you". Every "<" and ">" in the text is removed, not only those of the marker.
        MsgLabel.text = MsgLabel.text.Replace(idAndName[0] + "@", string.Empty);
        MsgLabel.text = MsgLabel.text.Replace(">", string.Empty);
        MsgLabel.text = MsgLabel.text.Replace("<", string.Empty);
        MsgLabel.text = MsgLabel.text.Replace(idAndName[1], "[ff0000]" + idAndName[1] + "[-]");

        // The match is on the full localized strings appearing anywhere in the raw message.
        if (mess.Contains(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_RobYourTerrFail")) 
            || mess.Contains(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_OccupyYourTerrFail"))
            || mess.Contains(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_RobYourTerr"))
            || mess.Contains(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Territory_BeOccupy"))
            )
        {
            UIEventListener.Get(RevengeButton.gameObject).onClick = (GameObject go) =>
            {
                TerritoryControl tmpcontrol = GameManager.GetInstance().UIControlManager.GetControl<TerritoryControl>() as TerritoryControl;


                // The id is parsed from the captured marker only when the button is clicked.
                int id = UnityUtilty.ConvertData<int>(idAndName[0]);
                tmpcontrol.GoToTerritoryLand(id);
                fatherwin.HideWindow(true);
            };
            
        }
        else
        {
            RevengeButton.gameObject.SetActive(false);
        }
    }
}
