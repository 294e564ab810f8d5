using System.Collections.Generic;

/// <summary>
/// A growable object array with the lower-case list calls the listener lists use; getArray returns
/// a snapshot in insertion order.
/// </summary>
public class ObjectArray
{
	private List<object> list = new List<object>();

	public void add(object o)
	{
		list.Add(o);
	}

	/// <summary>
	/// Removes the first occurrence only, so an element added twice stays once.
	/// </summary>
	public void remove(object o)
	{
		list.Remove(o);
	}

	public bool contain(object o)
	{
		return list.Contains(o);
	}

	public void clear()
	{
		list.Clear();
	}

	public int size()
	{
		return list.Count;
	}

	public object[] getArray()
	{
		return list.ToArray();
	}
}
