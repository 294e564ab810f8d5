/// <summary>
/// 廊听器列表</summary>
public class ChangeListenerList : ChangeListener
{
	/// <summary>
	/// Holds every registered listener; each change overload casts every element to ChangeListener
	/// when it fires.
	/// </summary>
	protected ObjectArray listenerArray = new ObjectArray ();//监听程序列

	/// <summary>
	/// 返回监听器数量*/
	public int size ()
	{
		// Counts the stored listeners, and addListener never stores null or a repeat.
		return listenerArray.size ();
	}

	/// <summary>
	/// 返回所有监听器*/
	public object[] getListeners ()
	{
		return listenerArray.getArray ();
	}

	/// <summary>
	/// 添加监听器*/
	public void addListener (ChangeListener listener)
	{
		// A null listener, or one the array already contains, is ignored, so adding a listener
		// twice still delivers each event to it once.
		if (listener != null && !listenerArray.contain (listener)) {
			listenerArray.add (listener);
		}
	}

	/// <summary>
	/// 移除指定的监听器*/
	public void removeListener (ChangeListener listener)
	{
		// Hands the listener straight to the array, with no null check here.
		listenerArray.remove (listener);
	}

	/// <summary>
	/// 清空监听器列表*/
	public void removeListeners ()
	{
		// Once cleared, every change call runs its loop zero times and reaches no one.
		listenerArray.clear ();
	}

	/// <summary>
	/// 事件*/
	public void change (object source, int type)
	{	
		object[] objs = listenerArray.getArray ();
		// Listeners are called from the last array element down to index 0, so they run in the
		// reverse of array order; every overload below walks the array the same way.
		for (int i = objs.Length - 1; i >= 0; i--) {
			((ChangeListener)objs [i]).change (source, type);
		}
	}

	/// <summary>
	/// integer参数 1*/
	public void change (object source, int type, int value)
	{	
		object[] objs = listenerArray.getArray ();
		for (int i = objs.Length - 1; i >= 0; i--) {
			((ChangeListener)objs [i]).change (source, type, value);
		}
	}

	/// <summary>
	/// integer参数 2*/
	public void change (object source, int type, int v1, int v2)
	{	
		object[] objs = listenerArray.getArray ();
		for (int i = objs.Length - 1; i >= 0; i--) {
			((ChangeListener)objs [i]).change (source, type, v1, v2);
		}
	}

	/// <summary>
	/// integer参数 3*/
	public void change (object source, int type, int v1, int v2, int v3)
	{	
		object[] objs = listenerArray.getArray ();
		for (int i = objs.Length - 1; i >= 0; i--) {
			((ChangeListener)objs [i]).change (source, type, v1, v2, v3);
		}
	}

	/// <summary>
	/// object参数 1*/
	public void change (object source, int type, object value1)
	{	
		object[] objs = listenerArray.getArray ();
		for (int i = objs.Length - 1; i >= 0; i--) {
			((ChangeListener)objs [i]).change (source, type, value1);
		}
	}

	/// <summary>
	/// object参数 2*/
	public void change (object source, int type, object v1, object v2)
	{	
		object[] objs = listenerArray.getArray ();
		for (int i = objs.Length - 1; i >= 0; i--) {
			((ChangeListener)objs [i]).change (source, type, v1, v2);
		}
	}

	/// <summary>
	/// object参数 3*/
	public void change (object source, int type, object v1, object v2, object v3)
	{	
		object[] objs = listenerArray.getArray ();
		for (int i = objs.Length - 1; i >= 0; i--) {
			((ChangeListener)objs [i]).change (source, type, v1, v2, v3);
		}
	}
}//class
