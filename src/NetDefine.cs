/// <summary>
/// Request ids of the nodes built with NetWorkManager.CreateNetNode. They start at 2000 so they
/// never meet the literal ids 200-202, 1000, 1001, 1062 and 1063 used by the tasks, battles and
/// the wheel.
/// </summary>
public enum NetDefine
{
	GetGrShop = 2000,
	SetGrShop,
	BuyGrShop,
	JewelMine_GetGateInfo,
	JewelMine_Beat,
	JewelMine_BuyCount,
	GetPlayerInfo,
	GetWareHouseInfo,
	GetOrgFightRank,
	GetTerritoryInfo,
	GetTerritoryIncome,
	GetFirstPay,
	GetRMB,
	GetMonthCardLeftTime,
	GetVipAward,
	BuyChallengeTimes,
	UseToolInWareHouse,
	BuyAndUseVipCard,
	WorldFuBenInfo,
	WorldFuBenGetAward,
	CaveGroundInfo,
	UpdateBattleOrgInfo,
}
