/// <summary>
/// A target of a step and its hp afterwards ("0" is dead).
/// </summary>
public class DefenderInfoData
{
	public int id;
	public string hp;
}
