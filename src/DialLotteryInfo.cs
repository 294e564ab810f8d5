using System.Collections.Generic;

namespace WheelDataClass
{
	/// <summary>
	/// Reply of active/DialLottery: the tools won and the premium balance after the draw.
	/// </summary>
	public class DialLotteryInfo
	{
		public List<RewardToolInfo> tools;
		public int balance;
	}
}
