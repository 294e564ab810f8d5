namespace PlayerDataClass
{
	/// <summary>
	/// The logged-in player's record, as the server sends it. Setting a currency, the hunt count,
	/// the level or the experience tells the registered handlers.
	/// </summary>
	public class PlayerInfo : VIP_Info
	{
		public string name;
		public int head_id;
		public string server_name;
		public long player_ID;
		public int liquan;
		public int exploit;
		public int con_win;
		public float win_rate;
		public int is_new;
		public int gu_state;
		public int level_upexp;
		/// <summary>
		/// Seconds of month card left.
		/// </summary>
		public int month_card_time;
		public int first_pay;

		private int rmbCount;
		private int goldCount;
		private int honourCount;
		private int huntCount;
		private int playerLevel;
		private decimal currentExp;

		public int RMB_count
		{
			get { return rmbCount; }
			set { rmbCount = value; InfoChange(PlayerEventEnum.RMBChange); }
		}

		public int gold_count
		{
			get { return goldCount; }
			set { goldCount = value; InfoChange(PlayerEventEnum.MoneyChange); }
		}

		public int honour
		{
			get { return honourCount; }
			set { honourCount = value; InfoChange(PlayerEventEnum.HonourChange); }
		}

		public int hunt_count
		{
			get { return huntCount; }
			set { huntCount = value; InfoChange(PlayerEventEnum.HuntChange); }
		}

		public int level
		{
			get { return playerLevel; }
			set { playerLevel = value; InfoChange(PlayerEventEnum.LevelChange); }
		}

		public decimal current_exp
		{
			get { return currentExp; }
			set { currentExp = value; InfoChange(PlayerEventEnum.ExpProcessBarChange); }
		}

		public bool PlayerMonthCardTimeOut()
		{
			return month_card_time <= 0;
		}
	}
}
