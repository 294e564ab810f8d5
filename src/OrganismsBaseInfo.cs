
/// <summary>
/// Static data of a plant prototype: name, model height class and grid cells.
/// </summary>
public class OrganismsBaseInfo
{
	public string Name;
	public int OrgHeight;
	public int GridNum;
}
