
/// <summary>
/// A plant quality row.
/// </summary>
public class OrganismQualityInfo
{
	public string QualityName;
}
