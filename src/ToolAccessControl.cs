/*
 * Coordinates the tool-access pop-up. It opens ToolAccessWindow, remembers which window it was
 * opened from, and when a row is chosen starts a CaveCtrl or FuBenCtrl task for the target.
 * Afterwards it closes the pop-up together with its parent and source windows. SetParentWin or
 * AnotherSetParentWin should run before OpenSomeToolWin and ButtonGo, because both read sourceWin.
 */
using UnityEngine;

/// <summary>
/// 道具获取窗口控制器
/// </summary>
public class ToolAccessControl : ControlBase 
{
    public ToolAccessWindow toolAccessWin;
     
    public NGUI_windowBase parentWin;

    private ToolAccessSourceWin sourceWin;

    private ToolGetWaysInfo pToolAccessInfo;

	public override string  GetControlName()
    {
        return this.GetType().ToString();
    }

    /// <summary>
    /// Opens the window and hands it the tool. For WareHouse and StrenthFactory sources,
    /// beginPosition moves 15 units down, so a y of 100 becomes 85; a Copy source keeps the
    /// position.
    /// </summary>
    public void OpenSomeToolWin(ToolInfo tool)
    {
        toolAccessWin = GameManager.GetInstance().NGUIManager.OpenWindow<ToolAccessWindow>("ToolAccessWindow");
        toolAccessWin.tool = tool;
        switch(sourceWin)
        {
            case ToolAccessSourceWin.WareHouse:
                toolAccessWin.beginPosition = new Vector2(toolAccessWin.beginPosition.x, toolAccessWin.beginPosition.y - 15f);
                break;
            case ToolAccessSourceWin.StrenthFactory:
                toolAccessWin.beginPosition = new Vector2(toolAccessWin.beginPosition.x, toolAccessWin.beginPosition.y - 15f);
                break;
            case ToolAccessSourceWin.Copy:
                break;
        }

    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        toolAccessWin = GameManager.GetInstance().NGUIManager.OpenWindow<ToolAccessWindow>("ToolAccessWindow");
    }

    /// <summary>
    /// 响应行按钮点击事件
    /// </summary>
    public void ButtonGo(ToolGetWaysInfo toolAccessInfo)
    {
        // Kept so that CloseToolAccessWindow can tell way id 2 apart from the others when the
        // source is Copy.
        pToolAccessInfo = toolAccessInfo;
        // Id 1 starts a CaveCtrl task and id 2 a FuBenCtrl world task, both with AimId; any other
        // id does nothing. Both callbacks close the windows whether or not they receive an object.
        switch (toolAccessInfo.FunctionModelId)
        {
            case 1:
                CaveCtrl caveCtrl = GameManager.GetInstance().UIControlManager.GetControl<CaveCtrl>() as CaveCtrl;
                caveCtrl.CaveTask(toolAccessInfo.AimId, delegate(GameObject obj)
                {
                    if (obj != null)
                    {
                        CloseToolAccessWindow();
                    }
                    else
                    {
                        CloseToolAccessWindow();
                    }
                });
                break;
            case 2:
                FuBenCtrl fubenCtrl =GameManager.GetInstance().UIControlManager.GetControl<FuBenCtrl>() as FuBenCtrl;
                fubenCtrl.FuBenWorldTask(toolAccessInfo.AimId, delegate(GameObject task)
                {
                    if (task != null)
                    {
                        CloseToolAccessWindow();
                    }
                    else
                    {
                        CloseToolAccessWindow();
                    }
                });
                break;
        }
    }

    public void SetParentWin(NGUI_windowBase parentWin, ToolAccessSourceWin sourceWin)
    {
        this.parentWin = parentWin;
        this.sourceWin = sourceWin;
    }

    /// <summary>
    /// Changes only the source; parentWin keeps whatever an earlier SetParentWin call set.
    /// </summary>
    public void AnotherSetParentWin(ToolAccessSourceWin sourceWin)
    {
        this.sourceWin = sourceWin;
    }

    private void CloseToolAccessWindow()
    {
        ////先关闭道具获取窗口
        if (toolAccessWin != null)
        {
            toolAccessWin.HideWindow(true);
        }
        ////再关闭父窗口
        if (parentWin != null)
        {
            parentWin.HideWindow(true);
        }
        // The source window is found by its GameObject name in the scene. For a Copy source with
        // FunctionModelId 2, the method returns and leaves the dungeons window open.
        switch (sourceWin)
        {
            case ToolAccessSourceWin.WareHouse:
                GameObject.Find("PVZ_windowWareHouse").GetComponent<WareHouseWindow>().HideWindow(true);
                break;
            case ToolAccessSourceWin.StrenthFactory:
                GameObject.Find("CompoundWindow").GetComponent<StrenthFactoryWin>().HideWindow(true);
                break;
            case ToolAccessSourceWin.Copy:
                if (pToolAccessInfo.FunctionModelId == 2)//除了世界副本其他的都是进副本信息窗口
                {
                    return;
                }
                GameObject.Find("PVZ_window_dungeons").GetComponent<FuBenWorldWindow>().HideWindow(true);
                break;
        }    
    }
}
