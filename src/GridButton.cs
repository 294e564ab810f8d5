/*
 * Opens a GridTips window for org when the button goes down while gridTip is unset and org is set,
 * and hides any existing tip on every other press event.
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class GridButton : pvz_monobase
{
    GridTips gridTip;
    public OrganismsInfo org;

   

    void OnPress(bool isDown)
    {
        
        if (isDown && gridTip == null)
        {
            ShowTips();
        }
        else
        {
            hideTips();
        }
    }

    void ShowTips()
    {
        if (this.org != null)
        {
            gridTip = GameManager.GetInstance().NGUIManager.OpenWindow<GridTips>("GridTips");
            gridTip.InitPanel(this.org);
            // Making the tip a child of this button's transform keeps it moving with the button.
            gridTip.gameObject.transform.parent = this.gameObject.transform;
        }
    }

    void hideTips()
    {
        if (gridTip != null)
            gridTip.HideWindow(true);
    }
}
