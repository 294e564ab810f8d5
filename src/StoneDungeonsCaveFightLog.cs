/// <summary>
/// Gem dungeon battle reply.
/// </summary>
public class StoneDungeonsCaveFightLog
{
	public BattleFightReport fightLog;
}
