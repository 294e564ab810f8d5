/// <summary>
/// Explicit values: position is 0, the default; nagetive is 1.
/// </summary>
public enum moveState
{
    position = 0,
    nagetive = 1,
}
