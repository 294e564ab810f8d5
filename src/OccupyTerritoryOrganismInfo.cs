/// <summary>
/// A plant occupying a territory: prototype, quality, grade, soul stars and fighting power.
/// </summary>
public class OccupyTerritoryOrganismInfo
{
	public int orid;
	public int quality;
	public int grade;
	public int soul;
	public int fighting;
}
