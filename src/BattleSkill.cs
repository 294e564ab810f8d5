/// <summary>
/// A skill used in a battle.
/// </summary>
public class BattleSkill
{
}
