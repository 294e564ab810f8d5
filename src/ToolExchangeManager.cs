/*
 * Loads the tool exchange config and answers lookups of exchange data by tool ID.
 */
using System;

public class ToolExchangeManager : IDisposable, ManagerInterface {

	private ToolExchangeConfig toolExchangeConfig;

	public void Initialize()
	{		
		if(toolExchangeConfig==null)
		{
			toolExchangeConfig = new ToolExchangeConfig();
		}
		toolExchangeConfig.LoadConfig();
	}

	public ToolExchangeInfo GetToolExchangeInfoByToolId(int toolId)
	{
		// Requires Initialize; after Dispose the config is null.
		return toolExchangeConfig.GetToolExchagneInfoById(toolId);
	}

	public void Dispose()
	{
		if(toolExchangeConfig!=null) {
			toolExchangeConfig.Dispose();
		}
		toolExchangeConfig = null;		
	}
}
