/// <summary>
/// Pairs a tool ID with an amount, and on the first GetToolInfo call looks up the tool's details
/// through ToolManager and caches them; a null lookup is repeated on the next call.
/// </summary>
public class MyToolInfo
{
	private int toolId;

	//根据toolId获取的toolInfo
	private ToolInfo toolInfo;

	//默认构造
	public MyToolInfo()
	{
	}

	public MyToolInfo(int toolId, int toolAmount)
	{
		this.toolId=toolId;
		this.ToolAmount=toolAmount;
	}

	public int ToolId
	{
		get{return toolId;}
		private set{}
	}
	public int ToolAmount;//道具数量


	//获取当前id下的具体信息
	public ToolInfo GetToolInfo()
	{
		if(toolInfo==null)
		{
			toolInfo = GameManager.GetInstance().ToolManager.GetToolInfoByID(toolId);
		}
		return toolInfo;
	}
}
