using System.Collections.Generic;

namespace WheelDataClass
{
	/// <summary>
	/// Reply of active/DialInfo: the wheel's rewards, the event's start and end (Unix seconds) and
	/// whether a free draw is waiting.
	/// </summary>
	public class DialInfoInfo
	{
		public List<RewardToolInfo> reward;
		public long st;
		public long et;
		public int has_free;
	}
}
