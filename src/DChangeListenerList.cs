/// <summary>
/// 廊听器列表</summary>
public class DChangeListenerList : ChangeListenerList, DChangeListener
{	 
	/// <summary>
	/// 添加监听器*/
	public void addListener (DChangeListener listener)
	{	 
		// As in the base addListener, a listener added twice is notified once.
		if (listener != null && !listenerArray.contain (listener)) {
			// Fills the same array as the inherited addListener; an argument typed as
			// DChangeListener selects this overload.
			listenerArray.add (listener);
		}
	}

	/// <summary>
	/// 激发Double参数事件1*/
	public void change (object source, int type, double value)
	{	
		object[] objs = listenerArray.getArray ();
		// Every element is cast to DChangeListener, so all listeners must implement it before a
		// double or long event fires; one added only as a ChangeListener makes the cast throw
		// InvalidCastException.
		for (int i = objs.Length - 1; i >= 0; i--) {
			((DChangeListener)objs [i]).change (source, type, value);
		}
	}

	/// <summary>
	/// 激发Double参数事件2*/
	public void change (object source, int type, double v1, double v2)
	{	
		object[] objs = listenerArray.getArray ();
		for (int i = objs.Length - 1; i >= 0; i--) {
			((DChangeListener)objs [i]).change (source, type, v1, v2);
		}
	}

	/// <summary>
	/// 激发Double参数事件3*/
	public void change (object source, int type, double v1, double v2, double v3)
	{	
		object[] objs = listenerArray.getArray ();
		for (int i = objs.Length - 1; i >= 0; i--) {
			((DChangeListener)objs [i]).change (source, type, v1, v2, v3);
		}
	}

	/// <summary>
	/// 激发long参数事件1*/
	public void change (object source, int type, long value)
	{	
		// On a reference typed as this class, an int argument also lands in this long overload: C#
		// keeps only applicable overloads from the most derived class, and int to long beats int
		// to double.
		object[] objs = listenerArray.getArray ();
		for (int i = objs.Length - 1; i >= 0; i--) {
			((DChangeListener)objs [i]).change (source, type, value);
		}
	}

	/// <summary>
	/// 激发long参数事件2*/
	public void change (object source, int type, long v1, long v2)
	{	
		object[] objs = listenerArray.getArray ();
		for (int i = objs.Length - 1; i >= 0; i--) {
			((DChangeListener)objs [i]).change (source, type, v1, v2);
		}
	}

	/// <summary>
	/// 激发long参数事件3*/
	public void change (object source, int type, long v1, long v2, long v3)
	{	
		object[] objs = listenerArray.getArray ();
		for (int i = objs.Length - 1; i >= 0; i--) {
			((DChangeListener)objs [i]).change (source, type, v1, v2, v3);
		}
	}
}//class
