/// <summary>
/// Reply of reward/Lottery after a battle.
/// </summary>
public class BattleRewardData
{
}
