/// <summary>
/// Object collection with size, full and empty checks, membership, add, get, remove and clear.
/// </summary>
public interface Container
{
    int size();

    bool isEmpty();

    bool isFull();

    bool contain(object obj);

    bool add(object obj);

    object get();

    object remove();

    void clear();
}
