/*
 * Read-only record mapping a tool ID to the list of exchange entries that use it, each holding a
 * merchandise ID, a pid and an amount.
 */
using System.Collections.Generic;

public class ToolExchangeInfo {

	private int id;
	private List<ExchangeList> exchangeToolList;
	public ToolExchangeInfo()
	{
		//默认构造
	}

	public ToolExchangeInfo(int toolId, List<ExchangeList> exchangeToolList)
	{
		this.id = toolId;
		this.exchangeToolList = exchangeToolList;
	}
	public int Id
	{
		get{return id;}
	}
	
	public List<ExchangeList> ExchangeToolList
	{
		get{return exchangeToolList;}
	}
	/// <summary>
	/// Values are set only by the three-argument constructor; the default one leaves all of them
	/// zero.
	/// </summary>
	public class ExchangeList
	{
		private int merchandiseId;
		private int pid;
		private int exchangeAmount;

		public ExchangeList()
		{
			//默认构造
		}
		
		public ExchangeList(int merchandiseId, int pid, int exchangeAmount)
		{
			this.merchandiseId = merchandiseId;
			this.pid = pid;
			this.exchangeAmount = exchangeAmount;
		}
		public int MerchandiseId
		{
			get{return merchandiseId;}
		}
		
		public int Pid
		{
			get{return pid;}
		}
		
		public int ExchangeAmount
		{
			get{return exchangeAmount;}
		}
	}
}
