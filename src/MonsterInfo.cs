/// <summary>
/// A monster of a hunting ground.
/// </summary>
public class MonsterInfo
{
}
