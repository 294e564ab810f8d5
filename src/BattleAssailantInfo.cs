/// <summary>
/// The attacker of a step: its plant id and its side ("assailant" or "defender").
/// </summary>
public class BattleAssailantInfo
{
	public int id;
	public string type;
}
