/// <summary>
/// Pairs an object that answers a Selector with a Selector that maps objects to int results.
/// </summary>
public interface Selectable
{
    int select(Selector selector);
}

public interface Selector
{
    int select(object obj);
}
