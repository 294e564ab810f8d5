/// <summary>
/// A talent skill used in a battle.
/// </summary>
public class BattleTalentSkill
{
}
