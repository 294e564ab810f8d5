/// <summary>
/// Tab contents numbered by position, from Org at 0 to Gem at 5.
/// </summary>
public enum WHTapContentEnum
{
	Org,
    Tools,
    Material,
    TreasureBox,
    Books,
    Gem,
}
