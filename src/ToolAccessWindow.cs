/*
 * Shows a tool's name and effect, pulses the close tip, and builds one AccessBarInit row per way
 * of getting the tool under the table, then asks UITable to reposition. Each row's GameObject name
 * carries its ToolGetWayId; the click handler parses that id back, looks the way up, and passes it
 * to ToolAccessControl.ButtonGo. Clicking the mask hides the window. The tool field must be set
 * before begin runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 道具获取窗口
/// </summary>
public class ToolAccessWindow : NGUI_windowBase 
{ 
	
    public UILabel name;
    /// <summary>
    /// 道具效果 
    /// </summary>
    public UILabel useResult;
    /// <summary>
    /// 无获取途径
    /// </summary>
    public UILabel NoAccessTool;
    /// <summary>
    /// 点击空白关闭
    /// </summary>
    public UILabel tipsLabel;
	public ToolInfo tool;
    /// <summary>
    /// 获取途径数据 预制
    /// </summary>
    public GameObject accessBar;
    /// <summary>
    /// 列表父节点
    /// </summary>
    public Transform tabel;
    protected override void begin()
    {
        base.begin();
        name.text = tool.ToolName;
        useResult.text = tool.ToolUseResult;
        // iTween calls TextFade on every update with a value going from 1 to 0 and back, two
        // seconds each way, so the tip label keeps pulsing.
        Hashtable tweenArgs = new Hashtable();
        tweenArgs.Add("from", 1);
        tweenArgs.Add("to", 0);
        tweenArgs.Add("time", 2f);
        tweenArgs.Add("easeType", iTween.EaseType.linear);
        tweenArgs.Add("loopType", "pingPong");
        tweenArgs.Add("onupdate", "TextFade");
        iTween.ValueTo(gameObject, tweenArgs);
		// With no ways at all, the empty-state label is shown and no rows are built.
		if (tool.ToolGetWays == null)
		{
            if (!NoAccessTool.gameObject.activeInHierarchy)
            {
                NoAccessTool.gameObject.SetActive(true);
            }
			return;
		}
        // The row whose id equals the largest id in ToolGetWays hides its divider line; for ways
        // 3, 7 and 5 that is row 7.
        int maxWayId = GetMaxWayId(tool);
        List<ToolGetWaysInfo> lstToolGetWays = GameManager.GetInstance().ToolManager.GetToolGetWayInfo(tool);
        for (int i = 0; i < lstToolGetWays.Count; i++)
        {
            GameObject accessInfo = Instantiate(accessBar, transform.position, transform.rotation) as GameObject;
            // ButtonEventBase matches and parses the "Access" prefix plus id, so "Access12" gives
            // id 12.
            accessInfo.name = "Access" + lstToolGetWays[i].ToolGetWayId;
            accessInfo.transform.parent = tabel;
            // The z of -5 is set after parenting, so it is a local depth under the table.
            accessInfo.transform.localPosition = new Vector3(accessInfo.transform.localPosition.x,accessInfo.transform.localPosition.y,-5f);
            accessInfo.SetActive(true);
            accessInfo.transform.localScale = Vector3.one;
            AccessBarInit init = accessInfo.GetComponent<AccessBarInit>();

            if (lstToolGetWays[i].ToolGetWayId == maxWayId)
            {
                if (init.line.activeInHierarchy)
                {
                    init.line.SetActive(false);
                }
            }
            init.Init(lstToolGetWays[i]);
        }
        tabel.GetComponent<UITable>().repositionNow = true;
    }

    public void TextFade(float alpha)
    {
        tipsLabel.alpha = alpha;
    }

    public int GetMaxWayId(ToolInfo tool)
    {
        // Starts at -1, so a null or empty ToolGetWays returns -1, which matches no row.
        int max = -1;
        if (tool.ToolGetWays != null)
        {
            foreach (int way in tool.ToolGetWays)
            {
                if (way > max)
                {
                    max = way;
                }
            }
        }

        return max;
    }




    /// <summary>
    /// 激活事件
    /// </summary>
    /// <param name="button"></param>
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);

        // Rows blocked by AccessBarInit's level check show a localized banner and go no further.
        if (button.name.Contains("Access"))
        {
            if (!button.GetComponent<AccessBarInit>().IsCanClick)
            {
                string bannerStr = GameManager.GetInstance().LanguageManager.GetLanguageByName("@NewWarehouse10");
                GameManager.GetInstance().NGUIManager.CreateErrorBanner(bannerStr);
                return;
            }
     
            ToolAccessControl toolAccessControl = GameManager.GetInstance().UIControlManager.GetControl<ToolAccessControl>() as ToolAccessControl;
            int id = int.Parse(button.name.Substring("Access".Length));
            ToolGetWaysInfo info = GameManager.GetInstance().ToolManager.GetToolAccessById(id);
            toolAccessControl.ButtonGo(info);
        }

        if (button.name.Contains("mask"))
        {
			HideWindow(true);
        }
        
    }

   

    
}
