/// <summary>
/// A monster of a hunting ground.
/// </summary>
public class MonsterInfo
{
	public int id;
	public string name;
	public int grade;
	public int hp;
	public int attack;
	public int speed;
	public int precision;
	public int miss;
}
