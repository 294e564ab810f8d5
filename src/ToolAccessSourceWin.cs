/// <summary>
/// Source windows numbered by position: WareHouse 0, StrenthFactory 1, Copy 2.
/// </summary>
public enum ToolAccessSourceWin
{
	WareHouse,
	StrenthFactory,
	Copy,
}
