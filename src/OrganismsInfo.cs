
/// <summary>
/// A plant the player owns.
/// </summary>
public class OrganismsInfo
{
	public int Id;
	public int Pid;
	public int QualityId;
	public int GardenID;
	public int Grade;
	public string Hp;
	public string HpMax;

	public OrganismsBaseInfo GetOrganismBaseInfo()
	{
		return GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(Pid);
	}
}
