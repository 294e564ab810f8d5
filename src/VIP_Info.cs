namespace PlayerDataClass
{
	/// <summary>
	/// The VIP part of the player's record. Setting a VIP field tells the registered handlers
	/// (VipInfoChange).
	/// </summary>
	public class VIP_Info
	{
		private OnPlayerInfoChangeDelegate onInfoChange;

		private int vipLevel;
		private decimal vipExp;
		private decimal vipUpExp;
		private int vipEndTime;
		private int vAward;

		public int VIP_level
		{
			get { return vipLevel; }
			set { vipLevel = value; InfoChange(PlayerEventEnum.VipInfoChange); }
		}

		public decimal VIP_exp
		{
			get { return vipExp; }
			set { vipExp = value; InfoChange(PlayerEventEnum.VipInfoChange); }
		}

		/// <summary>
		/// VIP experience still needed for the next level.
		/// </summary>
		public decimal VIP_upexp
		{
			get { return vipUpExp; }
			set { vipUpExp = value; InfoChange(PlayerEventEnum.VipInfoChange); }
		}

		/// <summary>
		/// Seconds of VIP time left.
		/// </summary>
		public int VIP_endtime
		{
			get { return vipEndTime; }
			set { vipEndTime = value; InfoChange(PlayerEventEnum.VipInfoChange); }
		}

		/// <summary>
		/// Daily VIP reward: 1 claimable, -2 claimed.
		/// </summary>
		public int vaward
		{
			get { return vAward; }
			set { vAward = value; InfoChange(PlayerEventEnum.VipInfoChange); }
		}

		public bool VipIsTimeOut()
		{
			return vipEndTime <= 0;
		}

		/// <summary>
		/// PlayerManager hands in the handler that passes the changes on to its listeners.
		/// </summary>
		public void SetInfoChangeHandler(OnPlayerInfoChangeDelegate handler)
		{
			onInfoChange = handler;
		}

		protected void InfoChange(PlayerEventEnum playerEvent)
		{
			if (onInfoChange != null)
			{
				onInfoChange(this as PlayerInfo, playerEvent);
			}
		}
	}
}
