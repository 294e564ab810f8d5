/*
 * Sets the tip's label to one localized text when the organism's base info has GridNum 1, and to
 * another text for any other value.
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class GridTips : NGUI_windowBase {

    public UILabel label;
    public void InitPanel(OrganismsInfo org) {

        if (org.GetOrganismBaseInfo().GridNum == 1)
        { 
               
            label.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@NewWarehouse01");
        }
        else
        {
            label.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@NewWarehouse02");
        }
            
    
    }


}
