/// <summary>
/// Holds an int value together with an int length, both public.
/// </summary>
public struct BitString
{
    public int len;
    public int val;

}
