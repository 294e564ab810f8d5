/// <summary>
/// Orders two objects, returning an int result from compare.
/// </summary>
public interface Comparator
{
    int compare(object o1, object o2);
}
