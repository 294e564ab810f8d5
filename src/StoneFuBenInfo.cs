/// <summary>
/// A gem dungeon's info.
/// </summary>
public class StoneFuBenInfo
{
}
