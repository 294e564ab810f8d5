/// <summary>
/// 玩家等级上限：每个等级的最大狩猎次数、最大浇水次数和升级所需经验（Resources/Config/UserGrade.xml）。
/// </summary>
public class UserGradeInfo
{
	//最大狩猎次数
	public int MaxHuntTimes;
	//最大浇水次数（可以为0）
	public int MaxWaterTimes;
	//本级升级所需经验
	public int MaxExp;
}
