/*
 * Fills a tooltip's name and use-result labels from the ToolManager entry for the given tool id;
 * VIPRewardButton calls InitRewardButtonTips right after opening it.
 */
using UnityEngine;


public class VIPRewardButtonTips:MonoBehaviour
{
    public UILabel toolName;
    public UILabel ToolDescription;
    public int tId;
    public ToolInfo toolInfo;

    public void InitRewardButtonTips(int id)
    {
        toolInfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(id);
        toolName.text = toolInfo.ToolName.ToString();
        ToolDescription.text = toolInfo.ToolUseResult.ToString();
    }
}
