/// <summary>
/// Cross-server final battle reply.
/// </summary>
public class finalFightLog
{
	public BattleFightReport fightLog;
}
