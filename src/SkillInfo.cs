/// <summary>
/// A skill table row.
/// </summary>
public class SkillInfo
{
	public int grade;
	public string name;
}
