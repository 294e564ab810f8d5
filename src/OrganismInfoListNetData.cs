/// <summary>
/// The battle plants' state after a battle.
/// </summary>
public class OrganismInfoListNetData
{
}
