/// <summary>
/// A talent of a ranked plant.
/// </summary>
public class RankOrgansimTalent
{
}
