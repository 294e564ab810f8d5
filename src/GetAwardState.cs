/// <summary>
/// The next world-dungeon rewards the server will give: the completion threshold and the medal
/// threshold; 0 means all of that kind are claimed.
/// </summary>
public class GetAwardState
{
	public int integral;
	public int medal;
}
